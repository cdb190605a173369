/*
 * Shows a tip panel whose text is picked each time it is enabled, cycling through TipInfo entries
 * with the next tip number kept in PlayerPrefs. Update raises the panel while a banner ad is
 * showing, and OnGUI draws nothing while the notify dialog is up.
 */
using UnityEngine;

public class GUITipDlg
{
	GUISprite bgSprite;
	GUIStyle messageTextStyle;
	Rect region;
	bool enable_ = false;
	string message = string.Empty;

	public GUITipDlg()
	{
		bgSprite = GUIResMgr.LoadSprite("bg_tip", 0, 0);

		messageTextStyle = new GUIStyle();
		messageTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		messageTextStyle.alignment = TextAnchor.UpperLeft;
		messageTextStyle.fontSize = 16;
		messageTextStyle.normal.textColor = Color.white;
		messageTextStyle.wordWrap = true;
		messageTextStyle.clipping = TextClipping.Clip;

		region = new Rect(40, 610, bgSprite.width, bgSprite.height);
	}

	public bool enable
	{
	    get
		{ 
			return enable_;
		}
	    set
		{
			Enable(value);
		}
	}

	public void Update()
	{
		if(Main.I.guiAdvertising.IsShowBannerAd()) {
			region.y = 565;
		} else {
			region.y = 610;
		}

		if(!enable) {
			return;
		}
	}

	public void OnGUI()
	{
		if(!enable) {
			return;
		}

		if(Main.I.guiNotifyDlg.enable) {
			return;
		}

		GUI.enabled = true;
		GUI.BeginGroup(region);
		bgSprite.OnGUI(true);

		// Both labels share one style, so each sets its own size before drawing.
		messageTextStyle.fontSize = 20;
		Util.BoldOutlineLabel(new Rect(50, 30, 60, 30),
			"TIP＞", new Color32(51, 145, 142, 255), messageTextStyle, true);

		messageTextStyle.fontSize = 16;
		Util.BoldOutlineLabel(new Rect(105, 30, 260, 60),
			message, new Color32(36, 100, 99, 255), messageTextStyle, true);

		GUI.EndGroup();
	}

	private void Enable(bool enableDlg)
	{
		enable_ = enableDlg;
		if(enable) {
			// With no saved value the first tip is random; Random.Range with ints excludes its
			// maximum, so it picks from 1 to count-1.
			int nextTipNo = PlayerPrefs.GetInt("next-tip-no", Random.Range(1, TipInfo.GetCount()));

			TipInfo.TipSpec tipSpec = TipInfo.FindTipSpec(nextTipNo++);
			// Past the last tip the sequence wraps to tip 1, and tip 2 is stored as the next.
			if(tipSpec == null) {
				nextTipNo = 1;
				tipSpec = TipInfo.FindTipSpec(nextTipNo++);
			}
			PlayerPrefs.SetInt("next-tip-no", nextTipNo);
			message = tipSpec.tip;
		}
	}
}
