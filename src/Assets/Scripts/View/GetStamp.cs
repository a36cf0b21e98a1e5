/*
 * Shows the stamp sprite only when received is true, hiding it otherwise.
 */
using UnityEngine;

public class GetStamp : MonoBehaviour
{
	[SerializeField]
	private UISprite stamp;

	public void Initialize(bool received)
	{
		stamp.gameObject.SetActive(received);
	}
}
