/*
 * Builds ControllerParameter from JSON parsed by MiniJSON and checks how GetValue converts the
 * stored values. Numbers, numeric strings, enum values given by number or by name, a number read
 * as bool, and nullable targets are all converted. Absent keys, null values and a null source are
 * expected to give the target type's default.
 */
using System.Collections.Generic;
using GameKit;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// ControllerParameter built from server JSON holds long / double / string; GetValue converts to the type asked.
	/// </summary>
	public class ControllerParameterTests
	{
		static ControllerParameter FromJson(string json)
		{
			// The cast needs the JSON text to be an object; MiniJSON hands its members over as an
			// IDictionary.
			return new ControllerParameter((IDictionary<string, object>)MiniJSON.Json.Deserialize(json));
		}

		[Fact]
		public void ValuesOfAnotherTypeAreConverted()
		{
			var parameter = FromJson(@"{ ""id"": 12, ""rate"": 1.5, ""count"": ""7"", ""unit"": 3, ""unit_name"": ""second"", ""flag"": 1, ""optional"": 5 }");

			Assert.Equal(12, parameter.GetValue<int>("id"));
			Assert.Equal(1.5f, parameter.GetValue<float>("rate"));
			Assert.Equal(7, parameter.GetValue<int>("count"));
			// 3 is expected to give Third and "second" to give Second, so enums convert from an
			// underlying number and from a lowercase name.
			Assert.Equal(Unit.UnitType.Third, parameter.GetValue<Unit.UnitType>("unit"));
			Assert.Equal(Unit.UnitType.Second, parameter.GetValue<Unit.UnitType>("unit_name"));
			Assert.True(parameter.GetValue<bool>("flag"));
			Assert.Equal(5, parameter.GetValue<int?>("optional"));
		}

		[Fact]
		public void AbsentKeysAndNullSourceGiveDefault()
		{
			var parameter = FromJson(@"{ ""id"": 12, ""none"": null }");

			Assert.Equal(0, parameter.GetValue<int>("other"));
			Assert.Null(parameter.GetValue<int?>("other"));
			Assert.Null(parameter.GetValue<string>("none"));
			Assert.False(parameter.GetValue<bool>("other"));

			// A null dictionary is expected to give an empty parameter whose lookups fall back to
			// defaults.
			var fromNull = new ControllerParameter(null);
			Assert.Empty(fromNull);
			Assert.Equal(0, fromNull.GetValue<int>("id"));
		}
	}
}
