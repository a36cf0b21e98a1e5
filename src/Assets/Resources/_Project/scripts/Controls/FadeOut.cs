/*
 * Fades a sprite's alpha from 1 to 0 with an iTween value tween, then removes this component and
 * passes the GameObject to the completion callback. Both steps run in order through a
 * TaskChainService queue.
 */
using UnityEngine;
using System;
using GameKit;

[RequireComponent(typeof(UISprite))]
public class FadeOutFunction:MonoBehaviour
{
	UISprite sprite;
	public void Begin(float interval,Action<GameObject> completion)
	{
		if(sprite==null)
		{
			sprite = GetComponent<UISprite>();
		}

	
		var tl = Service<TaskChainService>.SharedInstance;
		var taskList = tl.TaskQueue ();
		taskList.Add (() => {
			iTween.ValueTo (sprite.gameObject, 
				iTween.Hash("from",1f
				,"to",0f
				,"time",interval
				,"onupdate","updateAlpha"));

		},interval);
		taskList.Add (() => {
			// Unity's null check is false once this component is destroyed, so cleanup and
			// completion are skipped then.
			if(this!=null)
			{
				Destroy(GetComponent<FadeOutFunction>());
				completion(gameObject);
			}

		},0.0f);
		tl.DoTaskChain (taskList);
	}
	

	void Start ()
	{

	}
	/// <summary>
	/// iTween calls this by name through onupdate with each interpolated value.
	/// </summary>
	private void updateAlpha(float value){
		sprite.alpha = value;
	}
	
	void Update ()
	{

	
	}
}
