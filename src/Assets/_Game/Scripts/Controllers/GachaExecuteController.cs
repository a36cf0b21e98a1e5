/*
 * Builds the gacha execution parameter from Inspector fields. The gacha, execution count and
 * execution type always go in, while each optional field is added only when set.
 */
using System;
using GameKit;
using UnityEngine;
using UniRx;

public class GachaExecuteControllerActivator : PreloadAssetsControllerActivator {
	[SerializeField] private GachaExecuteController.ExecutionType executionType;
	[SerializeField] private int gachaId = 1;
	[SerializeField] private int executionCount = 1;
	[SerializeField] private int useTicketId = -1;
	[SerializeField] private int characterId = -1;
	[SerializeField] private int cardId = -1;
	[SerializeField] private int unitId = -1;
	[SerializeField] private string referenceControllerName = String.Empty;
	[SerializeField] private int gachaGroupId = -1;
	
	public override ControllerParameter CreateControllerParameter() {
		var parameter				= new ControllerParameter();

		// The gacha is passed as a new Gacha carrying only its Id.
		var gacha					= new Gacha();
		gacha.Id					= gachaId;
		parameter[GachaExecuteController.ParameterKey.Gacha]			= gacha;
		parameter[GachaExecuteController.ParameterKey.ExecutionCount]	= executionCount;
		parameter[GachaExecuteController.ParameterKey.ExecutionType]	= executionType;
		
		// Optional ids default to -1 and are added only when positive, so both 0 and -1 leave the
		// key out; e.g. useTicketId 5 adds UseTicketId 5.
		if( useTicketId > 0 ) {
			parameter[GachaExecuteController.ParameterKey.UseTicketId]	= useTicketId;
		}
		if( characterId > 0 ) {
			parameter[GachaExecuteController.ParameterKey.CharacterId]	= characterId;
		}
		if( cardId > 0 ) {
			parameter[GachaExecuteController.ParameterKey.CardId]	= cardId;
		}
		if( unitId > 0 ) {
			// A unit id is wrapped in a new Unit with only its Id set.
			var unit					= new Unit();
			unit.Id						= unitId;
			parameter[GachaExecuteController.ParameterKey.Unit]			= unit;
		}
		// An empty or null reference name adds no key.
		if( !string.IsNullOrEmpty( referenceControllerName ) ) {
			parameter[GachaExecuteController.ParameterKey.ReferenceControllerName]	= referenceControllerName;  
		}
		if( gachaGroupId > 0 ) {
			parameter[GachaExecuteController.ParameterKey.GachaGroupId] = gachaGroupId;
		}

		return parameter;
	}
}
