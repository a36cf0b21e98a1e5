/*
 * Holds a reference to a label for the UIButton required on this object.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class EX_UIButtonLabel:MonoBehaviour
{
	public UILabel buttonLabel;
}
