/*
 * A popup that binds a character to its view model and closes itself when its root object is
 * tapped.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterLoveDetailView : TweenView
{
	[SerializeField] private CharacterViewModel characterViewModel;

    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Character/CharacterLoveDetailView"); } }

    public void Initialize(Character character, UserCharacterLove characterLove, List<UserCard> usercards, Dictionary<string, Asset> assetMap)
    {
		// PositiveCard,NegativeCardの取得を安定させるため、Characterを渡してる
		this.characterViewModel.BindEntityToView(assetMap, character);

        // Assigning onClick replaces any earlier handler, so calling Initialize again still leaves
        // only one close handler.
        var listener = TouchEventListener.Get( this.gameObject );
        listener.onClick = (_go, _position) =>
        {
        	// タップしたら閉じる
            this.Close();
        };
    }
}
