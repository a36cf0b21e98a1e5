/*
 * Requests management activities for one character from a dev endpoint. The character id is
 * converted to a string before sending, so 8 becomes "8".
 */
using System.Collections.Generic;

public class DevManagementActivitiesRequest : ServerRequest{

	private class ValueKey{
		public static readonly string CharacterId = "character_id" ;
	}

	private int characterId;

	public DevManagementActivitiesRequest(int characterId){
		this.characterId = characterId;
	}

	public override string RequestPath{
		get {return "/dev/management_activities";}
	}

	public override Dictionary<string,object> CreateQueryDictionary() {
		return new Dictionary <string,object>(){
			{ValueKey.CharacterId , this.characterId.ToString() }
		};
	}

	public override ServerResponse CreateResponse() {
		return new DevManagementActivitiesResponse();
	}
}
