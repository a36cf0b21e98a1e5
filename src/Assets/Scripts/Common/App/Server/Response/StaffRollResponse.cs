/*
 * Parses a staff roll reply. It holds the scrolling text and its speed, still images and effects,
 * the BGM, the background and mask asset codes, an end time and a logo asset code.
 */
using System.Collections.Generic;
using GameKit;

public class StaffRollResponse : ServerResponse
{
	public StaffRollResponse() {

	}

	public string Text { get; private set; }
	public float TextSpeed { get; private set; }
	public List<StaffRollStill> Stills { get; private set; }
	public string Bgm { get; private set; }
	public List<StaffRollEffect> Effects { get; private set; }

	public string BackgroundAssetCode { get; private set; }
	public string BackgroundMaskAssetCode { get; private set; }
	public float EndTime { get; private set; }

	public string LogoAssetCode { get; private set; }
	

	protected override void AfterInitialize(System.Collections.IDictionary dictionary) {
		this.Text = dictionary.Value<string>(ValueKey.Text);
		// TextSpeed, like EndTime below, is a float stored as delivered, with no unit or range
		// enforced here.
		this.TextSpeed = dictionary.Value<float>(ValueKey.TextSpeed);
		this.Stills = dictionary.ConvertToEntityList<StaffRollStill>(ValueKey.Stills);
		this.Bgm = dictionary.Value<string>(ValueKey.Bgm);
		this.Effects = dictionary.ConvertToEntityList<StaffRollEffect>(ValueKey.Effects);

		// The Background, BackgroundMask and Logo keys fill the matching AssetCode properties,
		// while Bgm keeps its key's bare name.
		this.BackgroundAssetCode = dictionary.Value<string>(ValueKey.Background);
		this.BackgroundMaskAssetCode = dictionary.Value<string>(ValueKey.BackgroundMask);
		this.EndTime = dictionary.Value<float>(ValueKey.EndTime);

		this.LogoAssetCode = dictionary.Value<string>(ValueKey.Logo);
	}

	private class ValueKey {
		public static readonly string Text = "text";
		public static readonly string TextSpeed = "text_speed";
		public static readonly string Stills = "stills";
		public static readonly string Bgm = "bgm";
		public static readonly string Effects = "effects";

		public static readonly string Background = "background";
		public static readonly string BackgroundMask = "background_mask";
		public static readonly string EndTime = "end_time";
		public static readonly string Logo = "logo";
	}
}
