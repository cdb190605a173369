/*
 * A toast panel that slides up from the bottom and shows one message. Given a non-negative
 * duration, it closes itself once that many seconds have passed after it finished opening. Update
 * picks the resting y each frame (560 while a banner ad is shown, else 610), runs the base slide
 * and turns the dialog off on CLOSE_END.
 */
using UnityEngine;
using System;

public class GUINotifyDlg : GUIMoveBaseDlg
{
	private GUISprite bgSprite;
	private GUIStyle messageTextStyle;
	
	private string message = string.Empty;
	private float durationSec = -1;
	private float accumSec;
	
	//--------------------------------------------------------------------
	private bool enable_;
	public bool enable
	{
    	get {return enable_;}
	}

	public GUINotifyDlg()
	{
		bgSprite = GUIResMgr.LoadSprite(@"bg_tip");
		
		messageTextStyle = new GUIStyle();
		messageTextStyle.font = TextMgr.FindFont(@"nanumfont-bold");
		messageTextStyle.alignment = TextAnchor.MiddleLeft;
		messageTextStyle.fontSize = 16;
		messageTextStyle.normal.textColor = Color.white;
		messageTextStyle.wordWrap = true;
		messageTextStyle.clipping = TextClipping.Clip;
		
		region = new Rect(40, 610, bgSprite.width, bgSprite.height);
		targetPos = region.y;
	}
	
	public void Update()
	{
		// targetPos is read only while opening or closing, so a banner that appears after OPEN_END
		// moves the panel only at its next open or close.
		if (Main.I.guiAdvertising.IsShowBannerAd())
			targetPos = 560;
		else
			targetPos = 610;
		
		if (ProcessMove(20) == Move.CLOSE_END) {
			Enable(false);
		}
		
		if (!enable)
			return;
		
		ProcessTime();
	}
	
	void ProcessTime()
	{
		// A negative duration, as passed by Enable(false), turns the timer off so the panel stays
		// until it is closed some other way.
		if (durationSec < 0)
			return;
		
		if (move == Move.OPEN_END)
		{
			accumSec += Time.deltaTime;
			if (accumSec >= durationSec)
			{
				SetMove(Move.CLOSE);
			}
		}
	}
	
	public void OnGUI()
	{
		if (!enable)
			return;
		
		// Forces GUI.enabled back on, since other dialogs such as GUIMessageBoxDlg may leave it
		// off.
		GUI.enabled = true;
		GUI.BeginGroup(region);
		bgSprite.OnGUI();
		Util.BoldOutlineLabel(new Rect(60, 30, 320, 60), message, new Color32(36, 100, 99, 255), messageTextStyle);
		GUI.EndGroup();
	}
	
	public void Enable(bool enableDlg)
	{
		Enable(enableDlg, string.Empty, -1);
	}
	
	//--------------------------------------------------------------------
	
	
	public void Enable(bool enableDlg, string msg, float _durationSec)
	{
		SetMove(enableDlg? Move.OPEN: Move.STOP);
		
		region.y = initPos;
		
		message = msg.Replace(@"\n", "\n");
		
		durationSec = _durationSec;
		accumSec = 0;
		
		enable_ = enableDlg;
	}
}
