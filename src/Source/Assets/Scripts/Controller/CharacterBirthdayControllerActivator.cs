/*
 * Builds the start parameter for CharacterBirthdayController from a birthday id set in the
 * inspector, stored under that controller's CharacterBirthdayId key.
 */
using UnityEngine;
using GameKit;

public class CharacterBirthdayControllerActivator : PreloadAssetsControllerActivator
{
    [SerializeField]
    int characterBirthdayId;
    public override ControllerParameter CreateControllerParameter()
    {
        var parameter = new ControllerParameter();
        parameter.Add(CharacterBirthdayController.ParameterKey.CharacterBirthdayId, characterBirthdayId);
        return parameter;
    }
}
