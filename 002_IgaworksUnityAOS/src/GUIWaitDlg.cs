/*
 * Shows an animated wait sprite with up to two optional messages in a fixed band at y 350, 480
 * wide and 150 tall. Enable replaces both messages and sets the flag, Update advances the
 * animation only while enabled, and OnGUI forces GUI.enabled to true before drawing so the
 * indicator is never greyed out. Unlike the moving dialogs, it has no open or close movement and
 * is not registered with Main.
 */
using UnityEngine;

public class GUIWaitDlg
{
	//-----------------------------------------
	
	GUISprite	type1BGSprite;
	GUISprite	type2BGSprite;
	GUISprite	waitSprite;
	
	//-----------------------------------------
	
	GUIStyle	messageTextStyle;
	
	//-----------------------------------------

	Rect		region;
	
	string		message1 = string.Empty;
	string		message2 = string.Empty;
	
	bool		enable_;
	
	//-----------------------------------------
	
	public bool enable
	{
		get { return enable_; }
	}
	
	//-----------------------------------------
	
	public GUIWaitDlg()
	{
		type1BGSprite = GUIResMgr.LoadSprite("bg_wait_type1", 165, 110);
		
		type2BGSprite = GUIResMgr.LoadSprite("bg_wait_type2", 165, 60);
		
		waitSprite = GUIResMgr.LoadSprite("wait", 190, 0);
		waitSprite.PlayAnim("wait-anim");
		
		messageTextStyle = new GUIStyle();
		messageTextStyle.font = TextMgr.FindFont("nanumfont");
		messageTextStyle.alignment = TextAnchor.MiddleCenter;
		messageTextStyle.fontSize = 14;
		messageTextStyle.normal.textColor = Color.white;

		//-------------------------------------------------------------------
		
		region = new Rect(0, 350, 480, 150);
	}
	
	//-----------------------------------------
	//-----------------------------------------
	
	public void Update()
	{
		if(!enable)
		{
			return;
		}

		waitSprite.Update();

	}
	
	public void OnGUI()
	{
		if(!enable)
		{
			return;
		}
		
		GUI.enabled = true;
		
		GUI.BeginGroup(region);
		
		waitSprite.OnGUI();


		// Each message and its background draw only when the message is non-empty. fontSize is set
		// before each label because both share messageTextStyle: 14 for message2 and 16 for
		// message1.
		if(message2.Length > 0)
		{
			type2BGSprite.OnGUI();
			messageTextStyle.fontSize = 14;
			GUI.Label(type2BGSprite.drawRect, message2, messageTextStyle);
		}
		
		if(message1.Length > 0)
		{
			type1BGSprite.OnGUI();
			messageTextStyle.fontSize = 16;
			Util.ShadowLabel(type1BGSprite.drawRect, message1, Color.black, true, messageTextStyle);
		}
		
		GUI.EndGroup();
	}
	
	//-----------------------------------------
	
	public void Enable(bool enableDlg) { Enable(enableDlg, string.Empty, string.Empty); }
	
	public void Enable(bool enableDlg, string msg1, string msg2)
	{
		message1 = msg1;
		message2 = msg2;
		
		enable_ = enableDlg;
	}
	
	//-----------------------------------------
}
