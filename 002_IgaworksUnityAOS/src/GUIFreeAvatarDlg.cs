/*
 * Offers the player one randomly chosen non-event avatar they don't own yet. It is free when they
 * hold an avatar voucher; otherwise it costs candy at the price of item spec 37. Enable picks the
 * avatar and price and registers the dialog with Main. OnGUI handles the claim or the purchase and
 * then starts the closing slide. Update turns the dialog off at CLOSE_END, and OnSetMove then
 * starts the game through Main.I.store. CheckEnable is a throttled test of whether the dialog has
 * anything to offer.
 */
using UnityEngine;
using System.Collections;

public class GUIFreeAvatarDlg : GUIMoveBaseDlg
{
	GUISprite bgSprite;
	GUISprite avatarBGSprite;
	GUISprite infoBGSprite;
	GUISprite titleSprite;
	GUISprite avatarSprite;
	GUISprite candySprite;
	GUISprite okTextSprite;
	GUISprite freeSignSprite;
	GUISprite saleSignSprite;
	GUISprite backSprite;

	GUIStyle okBtnStyle;
	GUIStyle closeBtnStyle;
	GUIStyle nameTextStyle;
	GUIStyle infoTextStyle;
	GUIStyle priceTextStyle;
	GUIStyle saleTextStyle;

	/// <summary>
	/// Avatar currently offered. It is set by SetAvatar and keeps its earlier value when no
	/// candidate is found.
	/// </summary>
	AvatarFeature.Feature avatarFeature;
	/// <summary>
	/// Counts CheckEnable calls so the avatar scan runs only on every tenth call.
	/// </summary>
	int enableCursor = 0;

	/// <summary>
	/// Candy cost, refreshed from the item spec each time the dialog opens.
	/// </summary>
	int price = 0;

	public GUIFreeAvatarDlg()
	{
		bgSprite = GUIResMgr.LoadSprite("bg_pop1");
		avatarBGSprite = GUIResMgr.LoadSprite("bg_avatar-box1", 58, 106);
		infoBGSprite = GUIResMgr.LoadSprite("bg_avatar-info1", 128, 109);
		avatarSprite = GUIResMgr.LoadSprite("icon_avatar", 58, 106);
		candySprite = GUIResMgr.LoadSprite("icon_candy", 137, 214);
		okTextSprite =  GUIResMgr.LoadSprite("text_ok", 140, 224);
		freeSignSprite = GUIResMgr.LoadSprite("img_free", 3, 193);
		saleSignSprite = GUIResMgr.LoadSprite("img_sale", 3, 205);
		
		backSprite = GUIResMgr.LoadSprite("bg_white-box");
		backSprite.Size(Util.WIDTH, Util.HEIGHT);
		backSprite.color = new Color32(0, 0, 0, 200);

		okBtnStyle = new GUIStyle();
		okBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_174-green");
		okBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_174-green_pused");
		
		closeBtnStyle = new GUIStyle();
		closeBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_close");
		closeBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_close_pused");
		
		nameTextStyle = new GUIStyle();
		nameTextStyle.alignment = TextAnchor.MiddleLeft;
		nameTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		nameTextStyle.fontSize = 18;
		nameTextStyle.normal.textColor = Color.red;
		
		infoTextStyle = new GUIStyle();
		infoTextStyle.alignment = TextAnchor.MiddleLeft;
		infoTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		infoTextStyle.fontSize = 14;
		infoTextStyle.normal.textColor = Color.white;

		priceTextStyle = new GUIStyle();
		priceTextStyle.alignment = TextAnchor.MiddleCenter;
		priceTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		priceTextStyle.fontSize = 24;
		priceTextStyle.normal.textColor = Color.white;

		saleTextStyle = new GUIStyle();
		saleTextStyle.alignment = TextAnchor.MiddleCenter;
		saleTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		saleTextStyle.fontSize = 16;
		saleTextStyle.normal.textColor = Color.white;

		// The panel animates vertically. targetPos is the resting y, and Enable starts it from
		// initPos.
		region = new Rect(50, 134, bgSprite.width, bgSprite.height);
		targetPos = region.y;

		SetInternational();
	}

	bool enable_ = false;
	public bool enable { get{ return enable_; } set{ Enable(value); } }

	bool enableGUI_= true;
	public bool enableGUI { get{ return enableGUI_; } }

//===============================================================================
	public void SetInternational()
	{
		// The title image name includes the language code, so this must be called again after the
		// language changes.
		titleSprite = GUIResMgr.LoadSprite("tittle_pop("+Main.I.optionData.languageCode+")", 60, 18);
		titleSprite.SetImgIndex(7);
	}

//===============================================================================
	public void Update()
	{
		if(ProcessMove(20) == Move.CLOSE_END) enable = false;

		if(!enable) return;		
	}

//===============================================================================
	public void OnGUI()
	{
		if(!enable)
			return;

		EnableGUI();
		GUI.enabled = enableGUI;

		backSprite.OnGUI(true);

		GUI.BeginGroup(region);

		bgSprite.OnGUI(true);
		titleSprite.OnGUI(true);

		avatarBGSprite.OnGUI(true);
		// The icon frame is chosen per frame from the offered avatar's index.
		avatarSprite.SetImgIndex(avatarFeature.avatarIndex_);
		avatarSprite.OnGUI(true);
		Util.BoldOutlineLabel(new Rect(128, 80, 193, 24), avatarFeature.name_, Color.black, nameTextStyle, true);

		infoBGSprite.OnGUI(true);
		GUI.Label(new Rect(infoBGSprite.pos.x+11, infoBGSprite.pos.y+5, 175, 43), avatarFeature.desc_, infoTextStyle);

		// A voucher count above zero makes the offer free. The claim only records freeAvatar_ and
		// sets the flag, with no candy check.
		if(Main.I.user.itemData_.item_avatar_free_count_ > 0) //교환권아바타받기
		{
			if(GUI.Button(new Rect(117, 204, 146, 72), string.Empty, okBtnStyle))
			{
				Main.I.user.freeAvatar_ = avatarFeature.avatarIndex_;
				Main.I.user.useItemData.item_avatar_free_flag = 1;
				SetMove(Move.CLOSE);
				AudioMgr.PlaySound("btn-click"); 
			}
			okTextSprite.OnGUI(true);
			freeSignSprite.OnGUI(true);
		}
		else //캔디로받기
		{
			Rect btnRect;
			// When a sale is active, the buy button moves up 20 pixels from y 204 to 184 so the
			// sale sign fits under it.
			if(Main.I.settingData.item_purchase_sale_percent > 0) btnRect = new Rect(117, 184, 146, 72);
			else btnRect = new Rect(117, 204, 146, 72);

			if(GUI.Button(btnRect, string.Empty, okBtnStyle))
			{
				// Candy is charged through AddSpentCandy only when the balance covers the price.
				// Otherwise a message box offers OnGoCandyShop, and the dialog stays open.
				if(Main.I.user.GetCash() >= price)
				{
					Main.I.user.freeAvatar_ = avatarFeature.avatarIndex_;
					Main.I.user.useItemData.item_avatar_free_flag = 1;
					Main.I.store.AddSpentCandy(price);
					SetMove(Move.CLOSE); 
				}
				else Main.I.guiMessageBoxDlg.Enable(true, SystemTextInfo.FindSysTextSpec((int)SystemTextInfo.SYSTEX.NOT_ENOUGH_CANDY).description, OnGoCandyShop, null);

				AudioMgr.PlaySound("btn-click");
			}
			// The candy icon and price follow btnRect, so they move with the button in the sale
			// layout.
			candySprite.Move(btnRect.x+20, btnRect.y+10); candySprite.OnGUI(true);
			Util.BoldOutlineLabel(new Rect(btnRect.x+50, btnRect.y, btnRect.width-50, btnRect.height), price.ToString(), new Color32(32, 99, 6, 255), priceTextStyle, true);

			if(Main.I.settingData.item_purchase_sale_percent > 0)
			{
				saleSignSprite.OnGUI(true);
				Util.BoldOutlineLabel(new Rect(saleSignSprite.pos.x+102, saleSignSprite.pos.y+58, 49, 28), Main.I.settingData.item_purchase_sale_percent.ToString()+"%", Color.black, saleTextStyle, true);
			}
		}

		// The close button and Esc both close without claiming anything, and the game still starts
		// at CLOSE_END.
		if(GUI.Button(new Rect(330, 0, 50, 50), string.Empty, closeBtnStyle) || Main.I.CheckEscKeyUp())
		{
			SetMove(Move.CLOSE);
			AudioMgr.PlaySound("btn-click"); 
		}		

		GUI.EndGroup();
	}

//===============================================================================
	void OnGoCandyShop()
	{
		Main.I.SendCS_PURCHASE_CASH_OPEN_REQ();
	}

//===============================================================================
	protected override void OnSetMove(Move moveState)
	{
		// Every path that closes the dialog reaches this point, so the game starts whether the
		// avatar was taken or not.
		if(moveState == Move.CLOSE_END)
		{
			Main.I.store.StartGame();
		}
	}

//===============================================================================
	void Enable(bool enableDlg)
	{
		SetMove(enableDlg ? Move.OPEN : Move.OPEN_END);
		// Resets y to the start position so each opening slide begins from initPos.
		region.y = initPos;
		enable_ = enableDlg;

		if(enable)
		{
			SetAvatar();
			// The price is read on every open, so changes to the item spec take effect the next
			// time the dialog appears.
			price = ItemInfo.FindItemSpec(37).price;

			Main.I.AddDlg(this);
		}
		else
		{
			Main.I.SubDlg(this);
		}
	}
	
//===============================================================================
	void EnableGUI()
	{
		bool enable = true;

		// Input is blocked while the wait, exit or fade overlays are active, while Main does not
		// accept this dialog, or until the panel is fully open.
		if(Main.I.guiWaitDlg.enable) enable = false; 
		else if(Main.I.guiExitDlg.enable) enable = false;
		else if(Main.I.guiFadeOut.enable) enable = false;
		else if(!Main.I.IsEnableGUIDlg(this)) enable = false;
		else if(move != Move.OPEN_END) enable = false;

		enableGUI_ = enable;
	}
	
//===============================================================================
	public void SetAvatar()
	{
		// When the avatar list is full, nothing is chosen and the previous avatarFeature is kept.
		if(Main.I.user.IsAvatarListMax() == false)
		{
			ArrayList notHaveFeatureList = new ArrayList(); 
			for(int i=0; i<AvatarFeature.featureList_.Count; i++)
			{
				AvatarFeature.Feature feature = (AvatarFeature.Feature)AvatarFeature.featureList_[i];
				
				if(feature.priceType_ != AvatarFeature.Feature.PriceType.EVENT && 
					Main.I.user.IsAvatarExist(feature.avatarIndex_) == false)
				{
					notHaveFeatureList.Add(feature);
				}
			}
			
			if(notHaveFeatureList.Count > 0)
			{
				// The upper bound is exclusive, so with 3 candidates rand is 0, 1 or 2.
				int rand = Random.Range(0, notHaveFeatureList.Count);
				avatarFeature = (AvatarFeature.Feature)notHaveFeatureList[rand];
			}
		}
	}

//=================================================================================
	public bool CheckEnable()
	{
		enableCursor ++;
		// Calls 1 to 9 return false at once. The tenth call resets the counter and runs the scan.
		if(enableCursor >= 10)
		{
			enableCursor = 0;

			// The offer is considered only when one of the first two avatar slots is empty (0) and
			// some non-event avatar is still missing.
			if(Main.I.user.avatar_[0] == 0 || Main.I.user.avatar_[1] == 0)
			{
				for(int i=0; i<AvatarFeature.featureList_.Count; i++)
				{
					AvatarFeature.Feature feature = (AvatarFeature.Feature)AvatarFeature.featureList_[i];
					
					if(feature.priceType_ != AvatarFeature.Feature.PriceType.EVENT && 
						Main.I.user.IsAvatarExist(feature.avatarIndex_) == false)
					{
						return true;
					}
				}
			}
		}

		return false;
	}
}
