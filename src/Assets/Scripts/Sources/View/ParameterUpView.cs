/*
 * Shows one attribute's increase. The localized attribute name and the gain go into the
 * description template, and the before and after values are shown with thousands separators.
 */
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class ParameterUpView : MonoBehaviour {
	
	[SerializeField]
	private UILabel DescriptionLabel;
	
	[SerializeField]
	private UILabel ValueBefore;
	
	[SerializeField]
	private UILabel ValueAfter;

	public void Initialize(RoadNode.AttributeTypeEnum attribute_type, int before, int after)
	{
		string attribute;
		switch(attribute_type)
		{
		case RoadNode.AttributeTypeEnum.DANCE:
			attribute = AppLocalization.Dictionary.Dance;
			break;
		case RoadNode.AttributeTypeEnum.VOCAL:
			attribute = AppLocalization.Dictionary.Vocal;
			break;
		case RoadNode.AttributeTypeEnum.PERF:
			attribute = AppLocalization.Dictionary.Performance;
			break;
		// Any other attribute value leaves the name empty, but the description and both values are
		// still set.
		default:
			attribute = string.Empty;
			break;
		}
		
		// The gain is after minus before, so 1,200 to 1,350 shows 150.
		DescriptionLabel.SetText(string.Format(AppLocalization.Dictionary.ParameterUpDescription, attribute, (after-before)));
		ValueBefore.SetText(string.Format ("{0:#,0}", before));
		ValueAfter.SetText(string.Format ("{0:#,0}", after));
	}
}
