/*
 * Shows the popup that announces one roulette result, sliding it in and out through the
 * GUIMoveBaseDlg move states. The event dialog opens it through enable = true, and Enable then
 * picks the icon and message from that dialog's resultData type and value. The OK button or Esc
 * starts the close; when the move reaches CLOSE_END, OnSetMove hands control back to
 * GUIRouletteEventDlg.OnCloseResultDlg, and Enable(false) removes the popup from Main's dialog
 * list.
 */
using UnityEngine;

public class GUIRouletteResultDlg : GUIMoveBaseDlg 
{
	private GUISprite bgSprite;
	private GUISprite effectBgSprite;
	private GUISprite titleSprite;
	private GUISprite iconSprite;
	private GUISprite effectSprite;

	private GUISprite okTextSprite;
	private GUISprite backSprite;

	private GUIStyle okBtnStyle;
	private GUIStyle messageTextStyle;

	private bool enable_;

	private Vector2 iconPos = new Vector2 (160f, 120f);
	private string message = string.Empty;
	private bool enableGUI_ = true;

	public GUIRouletteResultDlg()
	{
		bgSprite = GUIResMgr.LoadSprite ("bg_pop0", 0f, 0f);
		effectBgSprite = GUIResMgr.LoadSprite ("img_pop_lucky-gift", 50f, 65f);
		iconSprite = GUIResMgr.LoadSprite ("icon_roulette", iconPos.x, iconPos.y);
		effectSprite = GUIResMgr.LoadSprite ("effect_roullette_result", 105f, 65f);
		effectSprite.PlayAnim ("effect_roullette_result-anim");

		okTextSprite = GUIResMgr.LoadSprite ("text_ok", 140f, 332f);

		backSprite = GUIResMgr.LoadSprite("bg_white-box", 0, 0);
		backSprite.Size (Util.WIDTH, Util.HEIGHT);
		backSprite.color = new Color32 (0, 0, 0, 200);

		okBtnStyle = new GUIStyle (); 
		okBtnStyle.normal.background = GUIResMgr.FindTexture2D ("btn_174-green");
		okBtnStyle.active.background = GUIResMgr.FindTexture2D ("btn_174-green_pused");

		messageTextStyle = new GUIStyle ();
		messageTextStyle.alignment = TextAnchor.MiddleCenter;
		messageTextStyle.font = TextMgr.FindFont ("nanumfont-bold");
		messageTextStyle.fontSize = 25;
		messageTextStyle.normal.textColor = new Color32 (252, 177, 36, 255);


		// The region is 100 px taller than the background so that the OK button below it fits;
		// targetPos stores the resting vertical position for the slide.
		region = new Rect (60f, 220f, bgSprite.width, bgSprite.height + 100f);
		targetPos = region.y;

		SetInternational ();
	}

	public bool enable
	{
		get { return enable_; }
		set { Enable (value); }
	}
	public bool enableGUI
	{
		get { return enableGUI_; }
	}

	public void SetInternational()
	{
		titleSprite = GUIResMgr.LoadSprite ("tittle_pop(" + Main.I.optionData.languageCode + ")", 60f, 18f);
		titleSprite.SetImgIndex (5);
	}

	public void Update()
	{
		// Movement is processed even while the popup is disabled, so a finished close is caught
		// here and ends with Enable(false).
		if (ProcessMove (20f) == Move.CLOSE_END)
		{
			Enable (false);
		}

		if (!enable)
			return;

		effectSprite.Update ();
	}

	public void OnGUI()
	{
		if (!enable)
			return;

		// Recomputed every frame, so the popup ignores clicks whenever something covers it or it
		// is still sliding.
		EnableGUI ();

		GUI.enabled = enableGUI;

		backSprite.OnGUI (true);

		GUI.BeginGroup (region);

		bgSprite.OnGUI (true);
		titleSprite.OnGUI (true);
		effectBgSprite.OnGUI (true);

		// The burst effect is skipped for RETRY, which is type 0.
		if (Main.I.guiRouletteEventDlg.resultData.type != 0)
		{
			effectSprite.OnGUI (true);
		}

		iconSprite.OnGUI (true);

		Util.BoldOutlineLabel (new Rect (0f, 195f, bgSprite.width, 45f), message, 2, new Color32 (64, 49, 26, 255), messageTextStyle, true);
		if (GUI.Button (new Rect (103f, 308f, 174f, 80f), string.Empty, okBtnStyle) || Main.I.CheckEscKeyUp())
		{
			SetMove(Move.CLOSE);
			
			AudioMgr.PlaySound("btn-click");
		}
		okTextSprite.OnGUI (true);
		
		GUI.EndGroup ();

	}

	protected override void OnSetMove (Move moveState)
	{
		if (moveState == Move.CLOSE_END)
		{
			Main.I.guiRouletteEventDlg.OnCloseResultDlg();
		}
	}

	/// <summary>
	/// enable_ is set before the check below so that the getter already returns the new value. Each
	/// opening loads a fresh icon sprite and message for the current result, and registers the
	/// popup with Main through AddDlg; closing calls SubDlg.
	/// </summary>
	private void Enable(bool enableDlg)
	{
		SetMove (enableDlg ? Move.OPEN : Move.CLOSE);
		region.y = initPos;
		enable_ = enableDlg;

		if (enable)
		{
			// result popup setting
			int iconIndex = 0;
			int type = Main.I.guiRouletteEventDlg.resultData.type;
			int valueIndex = Main.I.guiRouletteEventDlg.resultData.value;

			switch (type)
			{
			case 0:		// retry
			default:
				iconSprite = GUIResMgr.LoadSprite ("icon_roulette", iconPos.x, iconPos.y);
				iconSprite.SetImgIndex (0);
				
				message = SystemTextInfo.FindSysTextSpec(113).description;
				break;
				
			case 1:		// candy
				iconSprite = GUIResMgr.LoadSprite ("icon_candy", iconPos.x, iconPos.y);
				// Unlisted candy amounts use the one-candy image, and unlisted coin amounts use
				// the 50-coin image.
				switch (valueIndex)
				{
				case 1:
				default:
					iconSprite.SetImgIndex (1);
					break;
				case 5:
					iconSprite.SetImgIndex (2);
					break;
				case 30:
					iconSprite.SetImgIndex (3);
					break;
				case 300:
					iconSprite.SetImgIndex (4);
					break;
				}
				
				message = SystemTextInfo.FindSysTextSpec(141).description.Replace("00", valueIndex.ToString());
				break;
				
			case 2:		// coin
				iconSprite = GUIResMgr.LoadSprite ("icon_coin", iconPos.x, iconPos.y);
				switch (valueIndex)
				{
				case 50:
				default:
					iconSprite.SetImgIndex (0);
					break;
				case 100:
					iconSprite.SetImgIndex (2);
					break;
				case 500:
					iconSprite.SetImgIndex (4);
					break;
				}
				
				message = SystemTextInfo.FindSysTextSpec(142).description.Replace("00", valueIndex.ToString());
				break;
				
			case 6:		// item
			case 7:
				iconSprite = GUIResMgr.LoadSprite ("icon_item", iconPos.x, iconPos.y);
				switch (valueIndex)
				{
				case 1:
					iconSprite.SetImgIndex (0);
					break;
				case 10:
					iconSprite.SetImgIndex (1);
					break;
				case 16:
					iconSprite.SetImgIndex (2);
					break;
				case 22:
					iconSprite.SetImgIndex (5);
					break;
				case 23:
					iconSprite.SetImgIndex (3);
					break;
				case 24:
					iconSprite.SetImgIndex (4);
					break;
				}
				
				message = ItemInfo.FindItemSpec(valueIndex).name;
				break;
				
			case 3:		// avatar
			case 4:
			case 8:
				iconSprite = GUIResMgr.LoadSprite ("icon_avatar", iconPos.x, iconPos.y);
				// The same offset of 97 as in OnCloseResultDlg turns the reward value into the
				// avatar image and name index.
				iconIndex = valueIndex - 97;
				iconSprite.SetImgIndex ((uint)iconIndex);
				message = AvatarFeature.FindFeature(iconIndex).name_;
				break;
				
			case 5:		// Today's Gift
				iconSprite = GUIResMgr.LoadSprite ("icon_roulette", iconPos.x, iconPos.y);
				iconSprite.SetImgIndex (1);
				
				message = SystemTextInfo.FindSysTextSpec(145).description;
				break;
			}

			Main.I.AddDlg (this);
		}
		else
		{
			Main.I.SubDlg (this);
		}
	}

	/// <summary>
	/// Input stays off while the wait, exit or fade dialogs are showing, while this popup is not
	/// the active dialog in Main, and until its opening slide has reached OPEN_END. The top info
	/// bar's buttons are switched off every frame regardless.
	/// </summary>
	private void EnableGUI()
	{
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
		else if(move != Move.OPEN_END)
		{
			enable = false;
		}
		
		enableGUI_ = enable;
		
		Main.I.guiTopInfoDlg.enableBtn = false;
	}
}
