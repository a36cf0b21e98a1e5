/*
 * Fills a grid with one instance of the card prefab per list entry, each parented to this view.
 */
using System.Collections.Generic;
using UnityEngine;

public class LiveCardView : PlainView {
    [SerializeField] private UIGrid grid;
    [SerializeField] private LiveCard cardPrefab;

    public void Initialize(List<Card> cards)
    {
        // An empty list adds nothing, and a second call appends more children instead of replacing
        // the existing ones.
        foreach (var card in cards) {
            var child = GameObjectUtil.CreateGameObject(cardPrefab.gameObject, this.gameObject);
            this.grid.AddChild(child.transform);
        }
    }
}
