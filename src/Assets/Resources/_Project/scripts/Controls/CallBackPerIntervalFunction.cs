/*
 * Calls Callback once every Interval seconds of frame time, but only while Doing is true and a
 * callback is set.
 */
using UnityEngine;
using System;


//ある一定時間ごとに何かを行う
namespace GameKit
{
	public class CallBackPerInterval:MonoBehaviour
	{
		
		public Action Callback;
		public float Interval = 0.2f;
		float tmpTime;
		public bool Doing;
		public string Key  = string.Empty;
		void Start ()
		{
		}
		
		public void InitializeTimer(){
		
			tmpTime = 0;
		
		}
		
		void Update ()
		{
			if (Doing && Callback != null) {
				tmpTime += Time.deltaTime;

				if (tmpTime >= Interval) {

					Callback ();
					// Resetting to zero drops any overshoot: with Interval 0.2, a count of 0.23
					// loses 0.03.
					tmpTime = 0;
				}
			}
		}
	}


}
