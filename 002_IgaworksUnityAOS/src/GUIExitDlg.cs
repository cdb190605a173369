/*
 * Shows a quit-confirmation panel over a darkened screen. The panel slides in horizontally with a
 * small overshoot, and it accepts input only once it has settled. YES calls
 * Main.I.ApplicationQuit. NO or the Esc key starts the closing slide. When that slide reaches
 * CLOSE_END, Update clears enable. The other dialogs check guiExitDlg.enable to lock their own
 * input while this panel is up.
 */
using UnityEngine;

public class GUIExitDlg : GUIMoveBaseDlg
{
	GUISprite bgSprite;
	/// <summary>
	/// Full-screen box tinted black at alpha 200, drawn behind the panel to dim everything under
	/// it.
	/// </summary>
	protected GUISprite backSprite;

	GUIStyle btnStyle;
	GUIStyle messageTextStyle;
	GUIStyle btnTextStyle;

	public GUIExitDlg()
	{
		bgSprite = GUIResMgr.LoadSprite("bg_notice");
		backSprite = GUIResMgr.LoadSprite("bg_white-box");
		backSprite.Size(Util.WIDTH, Util.HEIGHT);
		backSprite.color = new Color32(0, 0, 0, 200);

		btnStyle = new GUIStyle();
		btnStyle.normal.background = GUIResMgr.FindTexture2D("btn_108-green");
		btnStyle.active.background = GUIResMgr.FindTexture2D("btn_108-green_pused");

		messageTextStyle = new GUIStyle();
		messageTextStyle.alignment = TextAnchor.MiddleCenter;
		messageTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		messageTextStyle.fontSize = 20;
		messageTextStyle.normal.textColor = Color.yellow;
		messageTextStyle.wordWrap = true;
		messageTextStyle.clipping = TextClipping.Clip;

		btnTextStyle = new GUIStyle();
		btnTextStyle.alignment = TextAnchor.MiddleCenter;
		btnTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		btnTextStyle.fontSize = 20;
		btnTextStyle.normal.textColor = Color.white;

		// Only region.x animates. targetPos (0) is the resting x, and initPos (480) is the x the
		// panel starts from and slides back to.
		region = new Rect(0, 275, bgSprite.width, bgSprite.height);
		targetPos = region.x;
		initPos = 480;
	}

	bool enable_ = false;
	/// <summary>
	/// Every write goes through Enable, so toggling the flag also restarts the move state and
	/// resets x.
	/// </summary>
	public bool enable { get{ return enable_; } set{ Enable(value); } }

	bool enableGUI_= true;
	public bool enableGUI { get{ return enableGUI_; } }

//===============================================================================
	public void Update()
	{
		// Once the closing slide ends, the dialog switches itself off through the enable setter.
		if(ProcessMove(20) == Move.CLOSE_END) enable = false;

		if(!enable)
			return;
	}

//===============================================================================
	public void OnGUI()
	{
		if(!enable)
			return;

		EnableGUI();
		// GUI.enabled stays false until the move state is OPEN_END, so the buttons ignore clicks
		// while the panel is sliding.
		GUI.enabled = enableGUI;

		// Drawn before BeginGroup so it covers the screen in absolute coordinates. The rects
		// inside the group are relative to region.
		backSprite.OnGUI(true);

		GUI.BeginGroup(region);

		bgSprite.OnGUI(true);

		Util.BoldOutlineLabel(new Rect(50, 0, bgSprite.width-100, 100), SystemTextInfo.FindSysTextSpec((int)SystemTextInfo.SYSTEX.EXIT).description, Color.black, messageTextStyle, true);

		// The button has no caption of its own; the YES label is drawn over the same rect
		// afterwards.
		if(GUI.Button(new Rect(120, 102, 108, 54), string.Empty , btnStyle)) 
		{ 
			Main.I.ApplicationQuit();
			AudioMgr.PlaySound("btn-click"); 
		}
		Util.BoldOutlineLabel(new Rect(120, 102, 108, 54), "YES", new Color32(32, 99, 6, 255), btnTextStyle, true);

		// Esc is treated the same as pressing NO.
		if(GUI.Button(new Rect(252, 102, 108, 54), string.Empty, btnStyle) || (Main.I.CheckEscKeyUp() == true)) 
		{ 
			SetMove(Move.CLOSE); 
			AudioMgr.PlaySound("btn-click"); 
		}
		Util.BoldOutlineLabel(new Rect(252, 102, 108, 54), "NO", new Color32(32, 99, 6, 255), btnTextStyle, true);

		GUI.EndGroup();
	}

//===============================================================================
	protected override Move ProcessMove(float value) //value=이동량
	{
		if(move == Move.OPEN)
		{
			// With initPos 480, targetPos 0 and value 20, the open path is as follows. Step 0 goes
			// from 480 to -20 over 0.3 s. Step 1 overshoots by +30 to 10 over 0.1 s. Step 2
			// settles by -10 to exactly 0 over 0.05 s.
			float moveValue1 = (targetPos- value)-initPos;
			float moveValue2 = value*1.5f;
			float moveValue3 = -value*0.5f;
			float finalValue1 = initPos+moveValue1;
			float finalValue2 = finalValue1+moveValue2;
			float finalValue3 = finalValue2+moveValue3;

			moveTime += Time.deltaTime;

			switch(moveStep)
			{
			case 0: 
				float rateTime = moveTime/0.30f;
				if(rateTime < 1.0f) region.x = initPos+(moveValue1 * rateTime);
				else 
				{ 
					region.x = finalValue1;
					moveTime = 0;
					moveStep ++;
				}
				break;
			case 1: 
				rateTime = moveTime/0.10f;
				if(rateTime < 1.0f) region.x = finalValue1+(moveValue2 * rateTime);
				else 
				{ 
					region.x = finalValue2;
					moveTime = 0;
					moveStep ++;
				}
				break;
			case 2:
				rateTime = moveTime/0.05f; 
				if(rateTime < 1.0f) region.x = finalValue2+(moveValue3 * rateTime);
				else 
				{
					region.x = finalValue3;
					SetMove(Move.OPEN_END);
				}
				break;
			}
		}
		else if(move == Move.CLOSE)
		{
			// With targetPos 0 and value 20, step 0 nudges the panel right to 20 over 0.1 s. Step
			// 1 then moves it by -500 to -480 over 0.3 s.
			float moveValue1 = value; 
			float moveValue2 = -(initPos+moveValue1);
			float finalValue1 = targetPos+moveValue1;
			float finalValue2 = -initPos;

			moveTime += Time.deltaTime;

			switch(moveStep)
			{
			case 0:
				float rateTime = moveTime/0.10f;
				if(rateTime < 1.0f) region.x = targetPos+(moveValue1 * rateTime);
				else 
				{ 
					region.x = finalValue1;
					moveTime = 0;
					moveStep ++;
				}
				break;
			case 1: 
				rateTime = moveTime/0.30f; 
				if(rateTime < 1.0f) region.x = finalValue1+(moveValue2 * rateTime);
				else 
				{ 
					region.x = finalValue2;
					SetMove(Move.CLOSE_END);
				}
				break;	
			}
		}

		return move;
	}

//===============================================================================
	void Enable(bool enableDlg)
	{
		// Puts the panel back at its starting x of 480 so the opening slide always begins from the
		// same spot.
		SetMove(enableDlg ? Move.OPEN : Move.OPEN_END);
		region.x = 480;
		enable_ = enableDlg;
	}

//===============================================================================
	void EnableGUI()
	{
		bool enable = true;

		// Input is allowed only in the fully open state.
		if(move != Move.OPEN_END) enable = false;

		enableGUI_ = enable;
	}
}
