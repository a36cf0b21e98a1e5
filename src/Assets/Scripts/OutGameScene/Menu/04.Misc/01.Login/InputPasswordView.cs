/*
 * Text input view that also shows a code label. Initialize sets the label, then runs the base
 * setup.
 */
using UnityEngine;

public class InputPasswordView : InputStringView {
	[SerializeField]
	private UILabel code;
	
	public static GameObject Prefab {
		get { return Resources.Load<GameObject>("Prefabs/Menu/InputPasswordView"); }
	}
	
	public void Initialize(string code, string initialValue, System.Action<string> completion) {
		this.code.SetText(code);
		Initialize(initialValue, completion);
	}
}
