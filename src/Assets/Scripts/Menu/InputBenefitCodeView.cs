/*
 * An InputStringView that only adds an accessor loading its own prefab from Resources.
 */
using UnityEngine;

public class InputBenefitCodeView : InputStringView
{

    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Menu/InputBenefitCodeView"); } }

}
