/*
 * Routes a UI back-button click to the shared BackKeyService's Execute.
 */
using GameKit;
using UnityEngine;

public class BackButton : MonoBehaviour
{
	public void OnClickBack()
	{
		Service<BackKeyService>.SharedInstance.Execute();
	}
}
