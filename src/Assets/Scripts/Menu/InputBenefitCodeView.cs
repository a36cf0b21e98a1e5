using brameren.Localization;
using brameren.Localization.Editor;
using brameren.Localization.Resources;
using brameren;
using brameren.Context;
using UnityEngine;
using miniikura.Schema.Server;

public class InputBenefitCodeView : InputStringView
{

    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Menu/InputBenefitCodeView"); } }

}
