/*
 * An AP recovery confirmation whose title and description are set through write-only properties.
 * Submitting sends a recovery request and closes the popup when the server replies.
 */
using UnityEngine;

public class RecoverApConfirmView : TweenView
{
    [SerializeField] private UILabel title;
    [SerializeField] private UILabel description;

    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Common/RecoverApConfirmView"); } }

    public string Title {
		set { title.text = value; }
	}

	public string Description {
		set { description.text = value; }
	}

    public void OnClickSubmit()
    {
        var request = new RecoverApRequest();
        // The response is not read; the popup closes inside the reply callback.
        this.ParentController().CommunicateServer( request, (_response) =>
        {
            this.Close();
        } );
    }
}
