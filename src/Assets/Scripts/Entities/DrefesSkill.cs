/*
 * Reads whether a skill happened and maps its type id onto the idol type it affects, with each Up
 * type paired with its Down type.
 */
using System.Collections;
using GameKit;

public class DrefesSkill : DrefesSkillBase
{
	public enum SkillType {
		/// <summary>
		/// The members that follow count up from here, so TypeId 1 to 6 run from DanceUp to
		/// PerfDown.
		/// </summary>
		DanceUp = 1,
		VocalUp,
		PerfUp,
		DanceDown,
		VocalDown,
		PerfDown

	}
	public SkillType Type { get { return (SkillType)TypeId; } }
	public bool Happened { get; private set; }

	protected override void AfterInitialize (IDictionary dictionary)
	{
		Happened = dictionary.Value<bool>(ValueKey.Happened);
	}

	public IdolType GetIdolType()
	{
		switch (Type) {
		case SkillType.DanceUp:
		case SkillType.DanceDown:
			return IdolType.Dance;
		case SkillType.VocalUp:
		case SkillType.VocalDown:
			return IdolType.Vocal;
		case SkillType.PerfUp:
		case SkillType.PerfDown:
			return IdolType.Perf;
		default:
			// A TypeId outside 1 to 6 casts to an unnamed SkillType and lands here, falling back
			// to Dance.
			return IdolType.Dance;
		}
	}

	private static class ValueKey
	{
		public static readonly string Happened = "happened";
	}
}
