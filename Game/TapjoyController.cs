/*
 * Enumerations of Tapjoy view kinds and display ad sizes, each size tagged with a width-by-height
 * Description string.
 */
using UnityEngine;
using System.ComponentModel;

public enum TapjoyViewType
{
	OFFERWALL,
	FULL_SCREEN_AD,
	DAILY_REWARD_AD,
	VIDEO_AD
}

public enum TapjoyDisplayAdSize
{
	[Description("320x50")]
	SIZE_320X50,
	[Description("640x100")]
	SIZE_640X100,
	[Description("768x90")]
	SIZE_768X90,
}
