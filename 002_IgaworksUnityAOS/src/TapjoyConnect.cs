/*
 * Lists three ad sizes, each tagged with a Description string, and three view types.
 */
using UnityEngine;

public enum TapjoyDisplayAdSize {

	[System.ComponentModel.Description("320x50")]
	SIZE_320X50,

	[System.ComponentModel.Description("640x100")]
	SIZE_640X100,

	[System.ComponentModel.Description("768x90")]
	SIZE_768X90
}

public enum TapjoyViewType {
	OFFERWALL,
	FULL_SCREEN_AD,
	VIDEO_AD
}
