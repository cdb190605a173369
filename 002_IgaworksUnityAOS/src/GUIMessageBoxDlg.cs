/*
 * A modal message box that dims the screen, slides a panel in from the right and offers a YES/NO
 * pair, a priced purchase/NO pair or a single OK button, then runs the callback of whichever was
 * chosen. Callers pick the layout by the public Enable overload they call. Each overload sets
 * btnType and forwards to the private Enable, which stores the message and callbacks and registers
 * the dialog with Main.I. OnGUI records the pressed button in actionType and calls Enable(false).
 * The disable branch then unregisters the dialog and invokes the matching callback. The horizontal
 * slide is this class's own override of ProcessMove, run once per frame from Update.
 */
using UnityEngine;
using System;

public class GUIMessageBoxDlg : GUIMoveBaseDlg
{
	public enum ActionType : int
	{
		NONE = 0,
		YES,
		NO,
		OK,
	}
	
	public enum BtnType : int
	{
		NONE = 0,
		YESNO,
		PURCHASENO,
		OK,
	}
	
	public enum PriceType : int
	{
		NONE = 0,
		
		CANDY,
		COIN, 
	}
	
	private GUISprite bgSprite;
	
	private GUISprite candySprite;
	private GUISprite coinSprite;
	
	private GUISprite backSprite;
	private GUIStyle btnStyle;
	private GUIStyle messageTextStyle;
	private GUIStyle btnTextStyle;
	
	private BtnType btnType = BtnType.YESNO;
	private string message = string.Empty;
	
	/// <summary>
	/// Set by OnGUI when a button or Esc is used, and read by the disable branch of the private
	/// Enable to choose which callback runs; NONE runs none.
	/// </summary>
	private ActionType actionType = ActionType.NONE;
	private System.Action actionYes;
	private System.Action actionNo;
	private System.Action actionOk;
	
	private PriceType priceType = PriceType.NONE;
	private string priceText = string.Empty;
	
	//--------------------------------------------------------------------
	private bool enable_;
	/// <summary>
	/// Recomputed by EnableGUI on every OnGUI call and copied into GUI.enabled, so the buttons stay
	/// inert while another overlay is up or the panel is still moving.
	/// </summary>
	private bool enableGUI_ = true;
	public bool enable
	{
    	get {return enable_;}
	}
	public bool enableGUI
	{
		get {return enableGUI_;}
	}

	public GUIMessageBoxDlg()
	{
		bgSprite = GUIResMgr.LoadSprite(@"bg_notice");
		
		candySprite = GUIResMgr.LoadSprite(@"icon_candy", 125, 102);
		coinSprite = GUIResMgr.LoadSprite(@"icon_coin", 125, 102);
		
		backSprite = GUIResMgr.LoadSprite(@"bg_white-box");
		// Stretched over the whole screen and tinted black at alpha 200, so it dims everything
		// behind the panel.
		backSprite.Size(Util.WIDTH, Util.HEIGHT);
		backSprite.color = new Color32(0, 0, 0, 200);
		
		btnStyle = new GUIStyle();
		btnStyle.normal.background = GUIResMgr.FindTexture2D(@"btn_108-green");
		btnStyle.active.background = GUIResMgr.FindTexture2D(@"btn_108-green_pused");
		
		messageTextStyle = new GUIStyle();
		messageTextStyle.alignment = TextAnchor.MiddleCenter;
		messageTextStyle.font = TextMgr.FindFont(@"nanumfont-bold");
		messageTextStyle.fontSize = 18;
		messageTextStyle.normal.textColor = Color.white;
		messageTextStyle.wordWrap = true;
		messageTextStyle.clipping = TextClipping.Clip;
		
		btnTextStyle = new GUIStyle();
		btnTextStyle.alignment = TextAnchor.MiddleCenter;
		btnTextStyle.font = TextMgr.FindFont(@"nanumfont-bold");
		btnTextStyle.fontSize = 20;
		btnTextStyle.normal.textColor = Color.white;
		
		// The panel rests at x = 0 (targetPos) and starts each open from x = 480 (initPos), so it
		// enters from the right.
		region = new Rect(0, 275, bgSprite.width, bgSprite.height);
		targetPos = region.x;
		initPos = 480;
	}
	
	public void Update()
	{
		if (ProcessMove(20) == Move.CLOSE_END) {
			Enable(false);
		}
		
		if (!enable)
			return;
	}
	
	public void OnGUI()
	{
		if (!enable)
			return;
		
		backSprite.OnGUI();
		
		EnableGUI();
		GUI.enabled = enableGUI;
		GUI.BeginGroup(region);
		
		// The do/while(false) runs exactly once; it only scopes the drawing between BeginGroup and
		// EndGroup.
		do
		{
			bgSprite.OnGUI();
			
			Util.OutlineLabel(new Rect(50, 0, bgSprite.width-100, 100), message, Color.black, messageTextStyle);
			
			if (btnType == BtnType.YESNO)
			{
				// Each button is drawn with no text, and an outlined label is drawn afterwards in
				// the same rectangle, so the caption sits on top of the button.
				if (GUI.Button(new Rect(120, 102, 108, 54), string.Empty, btnStyle))
				{
					actionType = ActionType.YES;
					Enable(false);
					AudioMgr.PlaySound("btn-click");
				}
				
				Util.BoldOutlineLabel(new Rect(120, 102, 108, 54), "YES", new Color32(32, 99, 06, 255), btnTextStyle);
			
				// Esc counts as NO here and as OK in the single-button layout; because of the ||,
				// the key is checked only when the button was not clicked in this event.
				if (GUI.Button(new Rect(252, 102, 108, 54), string.Empty, btnStyle) || Main.I.CheckEscKeyUp())
				{
					actionType = ActionType.NO;
					Enable(false);
					AudioMgr.PlaySound("btn-click");
				}
				
				Util.BoldOutlineLabel(new Rect(252, 102, 108, 54), "NO", new Color32(32, 99, 06, 255), btnTextStyle);
			}
			else if (btnType == BtnType.PURCHASENO)
			{
				if (GUI.Button(new Rect(120, 102, 108, 54), string.Empty, btnStyle))
				{
					actionType = ActionType.YES;
					Enable(false);
					AudioMgr.PlaySound("btn-click");
				}
				
				// Only CANDY shows the candy icon; any other price type, NONE included, shows the
				// coin icon.
				if (priceType == PriceType.CANDY)
					candySprite.OnGUI();
				else
					coinSprite.OnGUI();
				// The price text sits inside the purchase button, to the right of the icon.
				Util.BoldOutlineLabel(new Rect(150, 102, 78, 54), priceText, new Color32(32, 99, 06, 255), btnTextStyle);
				
				if (GUI.Button(new Rect(252, 102, 108, 54), string.Empty, btnStyle) || Main.I.CheckEscKeyUp())
				{
					actionType = ActionType.NO;
					Enable(false);
					AudioMgr.PlaySound("btn-click");
				}
				
				Util.BoldOutlineLabel(new Rect(252, 102, 108, 54), "NO", new Color32(32, 99, 06, 255), btnTextStyle);
			}
			else if (btnType == BtnType.OK)
			{
				if (GUI.Button(new Rect(186, 102, 108, 54), string.Empty, btnStyle) || Main.I.CheckEscKeyUp())
				{
					actionType = ActionType.OK;
					Enable(false);
					AudioMgr.PlaySound("btn-click");
				}
				
				Util.BoldOutlineLabel(new Rect(186, 102, 108, 54), "OK", new Color32(32, 99, 06, 255), btnTextStyle);
			}
		}
		while (false);
		
		GUI.EndGroup();
	}
	
	/// <summary>
	/// Same three-step overshoot as the base class, but on region.x and with fixed durations that
	/// ignore moveTimeValue. With targetPos 0, initPos 480 and value 20, opening goes 480 → -20 in
	/// 0.3 s, → 10 in 0.1 s, → 0 in 0.05 s, then OPEN_END. Closing goes 0 → 20 in 0.1 s, then →
	/// -480 in 0.3 s, then CLOSE_END.
	/// </summary>
	protected override Move ProcessMove(float value)
	{
		if (move == Move.OPEN)
		{
			float r0 = (targetPos - value) - initPos;
			float r1 = value * 1.5f;
			float r2 = -(value * 0.5f);
			
			float adjustPos = initPos+r0;
			float rot0Pos = adjustPos+r1;
			
			float targetPos2 = rot0Pos+r2;
			
			moveTime += Time.deltaTime;
			switch (moveStep)
			{
				case 0:
					float t0 = moveTime / 0.3f;
					if (t0 < 1) {
						region.x = initPos + (r0 * t0);
					} else {
						region.x = adjustPos;
						
						moveTime = 0;
						moveStep++;
					}
					break;
				case 1:
					t0 = moveTime / 0.1f;
					if (t0 < 1) {
						region.x = adjustPos + (r1 * t0);
					} else {
						region.x = rot0Pos;
						
						moveTime = 0;
						moveStep++;
					}
					break;
				case 2:
					t0 = moveTime / 0.05f;
					if (t0 < 1) {
						region.x = rot0Pos + (r2 * t0);
					} else {
						region.x = targetPos2;
						
						SetMove(Move.OPEN_END);
					}
					break;
			}
		}
		else if (move == Move.CLOSE)
		{
			float r0 = value;
			float r1 = -(initPos + r0);
			float r2 = targetPos + r0;
			
			float targetPos2 = -initPos;
			
			moveTime += Time.deltaTime;
			switch (moveStep)
			{
				case 0:
					float t0 = moveTime / 0.1f;
					if (t0 < 1) {
						region.x = targetPos + (r0 * t0);
					} else {
						region.x = (r2);
						
						moveTime = 0;
						moveStep++;
					}
					break;
				case 1:
					t0 = moveTime / 0.3f;
					if (t0 < 1) {
						region.x = (r2) + (r1 * t0);
					} else {
						region.x = targetPos2;
						
						SetMove(Move.CLOSE_END);
					}
					break;
			}
		}
		
		return move;
	}
	
	/// <summary>
	/// Clears btnType. The stored callbacks are not replaced by the null arguments, because the
	/// disable branch never reads them.
	/// </summary>
	public void Enable(bool enableDlg)
	{
		btnType = BtnType.NONE;
		
		Enable(enableDlg, string.Empty, 0, null, null, null, PriceType.NONE);
	}
	
	public void Enable(bool enableDlg, string msg, Action actOk = null)
	{
		btnType = BtnType.OK;
		
		Enable(enableDlg, msg, 0, null, null, actOk, PriceType.NONE);
	}
	
	public void Enable(bool enableDlg, string msg, Action actYes , Action actNo)
	{
		btnType = BtnType.YESNO;
		
		Enable(enableDlg, msg, 0, actYes, actNo, null, PriceType.NONE);
	}
	
	public void Enable(bool enableDlg, string msg, int price, Action actYes, Action actNo, PriceType price_type)
	{
		btnType = BtnType.PURCHASENO;
		
		Enable(enableDlg, msg, price, actYes, actNo, null, price_type);
	}
	
	/// <summary>
	/// Every public overload ends here after setting btnType. region.x is reset to initPos on both
	/// open and close, so the next open starts off-screen.
	/// </summary>
	void Enable(bool enableDlg, string msg, int price, Action actYes, Action actNo, Action actOk, PriceType price_type)
	{
		SetMove(enableDlg? Move.OPEN: Move.STOP);
		
		region.x = initPos;
		
		enable_ = enableDlg;
		if (enable) {
			// add
			
			actionType = ActionType.NONE;
			
			actionYes = actYes;
			actionNo = actNo;
			actionOk = actOk;
			
			// Turns each two-character sequence backslash-n in the text into a real line break.
			message = msg.Replace(@"\n", "\n");
			
			priceType = price_type;
			priceText = price.ToString();
			
			Main.I.AddDlg(this);
		} else {
			// remove
			
			Main.I.SubDlg(this);
			
			switch (actionType)
			{
				case ActionType.YES:
					if (actionYes != null)
						actionYes();
					break;
				case ActionType.NO:
					if (actionNo != null)
						actionNo();
					break;
				case ActionType.OK:
					if (actionOk != null)
						actionOk();
					break;
			}
			
			// A callback may reopen the dialog by calling Enable(true, ...); enable is then true
			// again and the callbacks it just stored must survive, so clearing happens only if the
			// dialog is still off.
			if (!enable)
			{
				actionType = ActionType.NONE;
				
				actionYes = null;
				actionNo = null;
				actionOk = null;
			}
		}
	}
	//--------------------------------------------------------------------
	
	private void EnableGUI()
	{
		// Input is allowed only when no wait, exit or fade-out overlay is showing, Main.I reports
		// this dialog as enabled for GUI, and the open slide has reached OPEN_END.
		bool enable = true;
		if (Main.I.guiWaitDlg.enable)
		{
			enable = false;
		}
		else if (Main.I.guiExitDlg.enable)
		{
			enable = false;
		}
		else if (Main.I.guiFadeOut.enable)
		{
			enable = false;
		}
		else if (!Main.I.IsEnableGUIDlg(this))
		{
			enable = false;
		}
		else if (move != Move.OPEN_END)
		{
			enable = false;
		}
		
		enableGUI_ = enable;
	}
}
