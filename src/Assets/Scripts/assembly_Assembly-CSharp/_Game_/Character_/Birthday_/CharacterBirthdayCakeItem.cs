/*
 * Fills one cake entry on the birthday cake-making screen. It binds the cake to its view model,
 * lights one heart per favorite point, and lists the cake's required materials with their amounts.
 * It then shows either the working make button or its inactive replacement. When the cake is
 * makable, a click on the make button passes the cake's Id to the callback.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class CharacterBirthdayCakeItem : MonoBehaviour {

        [SerializeField]
        CharacterBirthdayCakeViewModel cakeModel;

        [SerializeField]
        MaterialCountView materialCountView;

        [SerializeField]
        UISprite[] favoriteHearts;

        [SerializeField]
        UIButton makeButton;

        [SerializeField]
        UISprite makeButtonNoActive;

        public void Initialize(CharacterBirthdayCake cake,
                               int heartCount,
                               bool isMakable,
                               string materialGroupKey,
                               Dictionary<string, Asset> assets,
                               System.Action<int> callback)
        {
            cakeModel.BindEntityToView(assets, cake);

            var i = 0;
            foreach (var heart in favoriteHearts)
            {
                // Hearts whose index is below heartCount get the active sprite and the rest get
                // the blank one. For example, heartCount 2 with five hearts gives two active and
                // three blank, and a heartCount above the array length lights all of them.
                if (i < heartCount)
                {
                    heart.spriteName = "icon_birthday_heart_active";
                }
                else
                {
                    heart.spriteName = "icon_birthday_heart_blank";
                }
                i++;
            }

            var cake_ingredients = new List<KeyValuePair<int, int>>(cake.RequiredMaterialsMap.Map);
            // Orders materials by required amount, largest first, so {7:1, 3:5} becomes 3 then 7.
            cake_ingredients.Sort((KeyValuePair<int, int> a, KeyValuePair<int, int> b) => {
                return b.Value - a.Value;
            });
            var sprite_type_ids = new List<int>();
            foreach (var ingre in cake_ingredients) {
                // Materials needing zero or less get neither a sprite nor a count; the remaining
                // ids drive both UpdateSprite and UpdateCount, so icons and counts line up.
                if (ingre.Value > 0) {
                    sprite_type_ids.Add(ingre.Key);
                }
            }

            materialCountView.UpdateSprite(materialGroupKey, sprite_type_ids, MaterialsMap.SpriteSizeType.Middle);
            materialCountView.UpdateCount(cake.RequiredMaterialsMap, sprite_type_ids, "×{0}");

            UIUtil.TrySetActive(makeButton, isMakable);
            UIUtil.TrySetActive(makeButtonNoActive, ! isMakable);

            if (isMakable) {
                EventDelegate.Add(makeButton.onClick, () => {
                    callback(cake.Id);
                });
            }
        }
}
