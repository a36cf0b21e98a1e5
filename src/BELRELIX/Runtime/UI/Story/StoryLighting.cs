using GameKit;
using UnityEngine;

/// <summary>
/// Adds no behaviour of its own to GKUILayerUI.
/// </summary>
public class StoryLighting : GKUILayerUI {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
