/*
 * Builds the make-cake dialog. It shows the user's owned material counts and how many more cakes
 * can be made. For each cake in cakeMap, it fills the slot at the same index in the made-cake,
 * cake-item and made-count arrays. Picking a cake closes the dialog and then forwards the cake Id
 * to the caller's callback. A cake whose index falls outside an array is skipped for that array.
 * Array slots past the number of cakes are left as they were.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class CharacterBirthdayMakeCakeView : TweenView {

        /// <summary>
        /// Calls Resources.Load on every access; the result is not cached.
        /// </summary>
        public static GameObject Prefab {
            get {
                return Resources.Load<GameObject>("Prefabs/Character/CharacterBirthdayMakeCakeView");
            }
        }

        [SerializeField]
        MaterialCountView materialCountView;

        [SerializeField]
        CharacterBirthdayCakeItem[] cakes;

        [SerializeField]
        CharacterBirthdayCakeViewModel[] madeCakes;

        [SerializeField]
        UILabel[] MadeProduntCounts;

        [SerializeField]
        UILabel remainingMakableCakeCount;

        // The callback parameter is the ID of the Birthday cake
        public void Initialize(UserCharacterBirthday userBirthday,
                               Dictionary<int, CharacterBirthdayCake> cakeMap,
                               int maxMakableCakeCount,
                               IntIntMapEntity cakeIdHeartCountMap, // cakeIdを指定して、ハート数を取得する
                               IntBoolMapEntity cakeIdIsMakableMap, // cakeIdを指定して、制作可能かどうかを取得する
                               string materialGroupKey,
                               List<int> displayTypeIds,
                               Dictionary<string, Asset> assets,
                               System.Action<int> callback)
        {

            materialCountView.UpdateSprite(materialGroupKey, displayTypeIds, MaterialsMap.SpriteSizeType.Middle);
            materialCountView.UpdateCount(userBirthday.MaterialsMap, displayTypeIds, AppLocalization.Dictionary.CollaboEventExchangeMaterialCountFormat);

            // Remaining count is the maximum minus the cakes already made, so a maximum of 3 with
            // 1 made shows 2.
            UIUtil.TrySetText(remainingMakableCakeCount, maxMakableCakeCount - userBirthday.TotalProductCount);

            var i = 0;
            // Slot order follows the enumeration order of cakeMap.Values, and the single index i
            // is shared by all three arrays, so slot i in each array refers to the same cake.
            foreach (var cake in cakeMap.Values) {

                if (ListUtil.IsIndexInside (madeCakes, i)) {
                    madeCakes [i].BindEntityToView (assets, cake);
                }

                if (ListUtil.IsIndexInside(cakes, i)) {
                    cakes [i].Initialize (cake,
                                         cakeIdHeartCountMap.Get(cake.Id),
                                         cakeIdIsMakableMap.Get(cake.Id),
                                         materialGroupKey,
                                         assets,
                                         (int cake_id) => {
                        // The dialog is closed before the callback runs, so whatever the callback
                        // opens appears after this view has started closing.
                        Close ();
                        callback (cake_id);
                    });
                }

                if (ListUtil.IsIndexInside (MadeProduntCounts, i)) {
                    // Counts how often this cake's Id appears in MadeProductIds; for example, [4,
                    // 2, 4] gives 2 for cake 4 and 0 for cake 5.
                    var count = 0;
                    foreach (var prod_id in userBirthday.MadeProductIds) {
                        if (prod_id == cake.Id) {
                            count ++;
                        }
                    }
                    UIUtil.TrySetText (MadeProduntCounts [i], count);
                }

                i ++;
            }
        }

        /// <summary>
        /// Closes the dialog without invoking the make callback.
        /// </summary>
        public void OnClickedCloseButton()
        {
            Close();
        }

}
