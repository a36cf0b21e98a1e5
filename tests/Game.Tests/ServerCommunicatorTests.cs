/*
 * Sends a card-list request through Load to a JsonServer that answers with CardsAnswer, and checks
 * both sides of the exchange. One test checks the method, path and query the server recorded; the
 * other checks how the answer is read into a CardListResponse and its UserCard entities. The
 * response is read after the server is disposed.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// A request sent through ServerCommunicator.Load and its answer read into the response and its entities.
	/// </summary>
	public class ServerCommunicatorTests : EngineTest
	{
		/// <summary>
		/// The first card fills every checked field, with unit types as numbers and a map keyed by
		/// an idol type number. The second card has only card_id and an empty card_unit_info, so
		/// that defaults can be checked.
		/// </summary>
		const string CardsAnswer = @"{
 ""app_status_code"": 0,
 ""user_cards"": [
  { ""user_id"": ""100000001"", ""card_id"": 101, ""level"": 20, ""evolution"": true,
    ""created_at"": ""2017-04-01 12:30:45"",
    ""character"": { ""id"": 1, ""name"": ""Hokuto"" },
    ""drefes_skill"": { ""id"": 7, ""happen_rate"": 0.25, ""effect_rate"": 2 },
    ""card_unit_info"": { ""quest_unit_types"": [1, 3], ""live_unit_types"": { ""2"": [4] }, ""locked_quest_unit_type"": 3 } },
  { ""card_id"": 102, ""card_unit_info"": {} }
 ],
 ""card_id_special_effects_map"": { ""101"": [ { ""user_description"": ""Birthday"" } ] }
}";

		[Fact]
		public void RequestCarriesMethodPathAndParameters()
		{
			using (var server = new JsonServer(CardsAnswer))
			{
				long before = DateTimeUtil.ToUnixTime(DateTime.Now);
				Load(new CardListRequest { UserCardAssetCodeKeys = new List<string> { "icon", "list" } });

				Assert.Equal("GET", server.Method);
				Assert.Equal("/user/cards", server.Path);
				// _et must be the Unix time of sending: at most a second before the time taken
				// just before Load, and within a minute after it.
				Assert.InRange(long.Parse(server.Query["_et"]), before - 1, before + 60);
				Assert.NotNull(server.Query["android_id"]);
				// A list parameter is repeated under the key with [] once for each element, in
				// list order.
				Assert.Equal(new[] { "icon", "list" }, server.Query.GetValues("user_card_asset_code_keys[]"));
			}
		}

		[Fact]
		public void AnswerIsReadIntoResponseAndEntities()
		{
			CardListResponse response;
			using (new JsonServer(CardsAnswer))
			{
				response = (CardListResponse)Load(new CardListRequest());
			}

			Assert.Equal(AppStatus.Code.OK, response.AppStatusCode);
			Assert.Equal(2, response.UserCards.Count);
			UserCard card = response.UserCards[0];
			Assert.Equal("100000001", card.UserId);
			Assert.Equal(101, card.CardId);
			Assert.Equal(20, card.Level);
			Assert.True(card.Evolution);
			Assert.Equal(new DateTime(2017, 4, 1, 12, 30, 45), card.CreatedAt);
			Assert.Equal("Hokuto", card.Character.Name);
			Assert.Equal(0.25f, card.DrefesSkill.HappenRate);
			Assert.Equal(2f, card.DrefesSkill.EffectRate);
			// Numbers map to enum values: 1 to First and 3 to Third, key "2" to IdolType.Vocal,
			// and 4 to Fourth.
			Assert.Equal(new List<Unit.UnitType> { Unit.UnitType.First, Unit.UnitType.Third }, card.CardUnitInfo.QuestUnitTypes);
			Assert.Equal(new List<Unit.UnitType> { Unit.UnitType.Fourth }, card.CardUnitInfo.LiveUnitTypes[IdolType.Vocal]);
			Assert.Equal(Unit.UnitType.Third, card.CardUnitInfo.LockedQuestUnitType);
			Assert.Equal("Birthday", response.CardIdSpecialEffectsMap[101][0].UserDescription);

			// absent keys: defaults, empty lists, no entity
			UserCard bare = response.UserCards[1];
			Assert.Equal(0, bare.Level);
			Assert.Equal(default(DateTime), bare.CreatedAt);
			Assert.Null(bare.Character);
			Assert.Empty(bare.CardUnitInfo.QuestUnitTypes);
			Assert.Null(bare.CardUnitInfo.LockedQuestUnitType);
			// An answer without assets gives an empty dictionary, not null.
			Assert.Empty(response.AssetDictionary);
		}
	}
}
