/*
 * A seven-page tutorial popup that slides in and out through GUIMoveBaseDlg's move state. Setting
 * enable starts the slide and registers or unregisters the dialog with Main. Update advances the
 * slide and turns the dialog off once CLOSE_END is reached. OnGUI draws a dimmed backdrop, the
 * current page image with its TutorialInfo texts, page dots and prev, next and close buttons,
 * which respond only when EnableGUI allows, and that needs the slide fully open.
 */
using UnityEngine;

public class GUITutorialDlg : GUIMoveBaseDlg
{
	private const int PAGE_COUNT = 7;

	GUISprite bgSprite;
	GUISprite pageBgSprite;
	GUISprite titleSprite;
	/// <summary>
	/// Holds one image per page, indexed by pageIndex, all placed at 40, 72 inside the dialog.
	/// </summary>
	GUISprite[] tutorialSprite = new GUISprite[PAGE_COUNT];
	GUISprite pageIconSprite;
	GUISprite chamSprite;
	GUISprite backSprite;

	GUIStyle prevBtnStyle;
	GUIStyle nextBtnStyle;
	GUIStyle closeBtnStyle;
	GUIStyle descTextStyle;
	GUIStyle infoTextStyle;
	GUIStyle info2TextStyle;

	/// <summary>
	/// The current page runs from 0 to PAGE_COUNT - 1 and is reset to 0 each time the dialog opens.
	/// </summary>
	int	pageIndex = 0;
	bool enable_ = false;
	bool enableGUI_ = true;

	public GUITutorialDlg()
	{
		bgSprite = GUIResMgr.LoadSprite("bg_pop5", 0, 0);
		pageBgSprite = GUIResMgr.LoadSprite("bg_tip-page", 0, 0);
		tutorialSprite[0] = GUIResMgr.LoadSprite("img_tip1", 40, 72);
		tutorialSprite[1] = GUIResMgr.LoadSprite("img_tip2", 40, 72);
		tutorialSprite[2] = GUIResMgr.LoadSprite("img_tip3", 40, 72);
		tutorialSprite[3] = GUIResMgr.LoadSprite("img_tip4", 40, 72);
		tutorialSprite[4] = GUIResMgr.LoadSprite("img_tip5", 40, 72);
		tutorialSprite[5] = GUIResMgr.LoadSprite("img_tip6", 40, 72);
		tutorialSprite[6] = GUIResMgr.LoadSprite("img_tip7", 40, 72);
		pageIconSprite = GUIResMgr.LoadSprite("icon_tip-page", 0, 0);
		chamSprite = GUIResMgr.LoadSprite("effect_gem_cham", 0, 0);
		chamSprite.PlayAnim("effect_gem_cham-anim");
		chamSprite.scale = new Vector2(0.8f, 0.8f);
		// A full-screen black box at alpha 200, drawn behind the dialog to dim the screen.
		backSprite = GUIResMgr.LoadSprite("bg_white-box", 0, 0);
		backSprite.Size(Util.WIDTH, Util.HEIGHT);
		backSprite.color = new Color32(0, 0, 0, 200);

		prevBtnStyle   = new GUIStyle();
		prevBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_prev");
		prevBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_prev_pused");
		nextBtnStyle   = new GUIStyle();
		nextBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_next");
		nextBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_next_pused");
		closeBtnStyle   = new GUIStyle();
		closeBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_close");
		closeBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_close_pused");

		descTextStyle = new GUIStyle();
		descTextStyle.alignment = TextAnchor.MiddleCenter;
		descTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		descTextStyle.fontSize = 14;
		descTextStyle.normal.textColor = Color.white;
		infoTextStyle = new GUIStyle();
		infoTextStyle.alignment = TextAnchor.MiddleCenter;
		infoTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		infoTextStyle.fontSize = 13;
		infoTextStyle.normal.textColor = Color.white;
		info2TextStyle = new GUIStyle();
		info2TextStyle.alignment = TextAnchor.MiddleLeft;
		info2TextStyle.font = TextMgr.FindFont("nanumfont-bold");
		info2TextStyle.fontSize = 13;
		info2TextStyle.normal.textColor = Color.white;
		info2TextStyle.wordWrap = true;
		info2TextStyle.clipping = TextClipping.Clip;

		region = new Rect(51, 158, bgSprite.width, bgSprite.height);
		// The slide ends at the region's starting y.
		targetPos	= region.y;

		SetInternational();
	}

	public bool enable
	{
	    get { return enable_; }
	    set { Enable(value); }
	}

	public bool enableGUI
	{
	    get { return enableGUI_; }
	}
	
	public void SetInternational()
	{
		// The title sprite name includes the current language code, so calling this again reloads
		// the title for whatever language is then set.
		titleSprite = GUIResMgr.LoadSprite("tittle_pop(" +
			Main.I.optionData.languageCode + ")", 60, 18);
		titleSprite.SetImgIndex(3);
	}
	
	public void Update()
	{
		// 진행을 처리한다.
		if(ProcessMove(20.0f) == Move.CLOSE_END) {
			enable = false;
		}
		
		if(!enable) {
			return;
		}

		chamSprite.Update();
	}

	public void OnGUI()
	{
		if(!enable) {
			return;
		}
		
		EnableGUI();
		GUI.enabled = enableGUI;
		// This is drawn before the group so that it covers the whole screen, not just the region.
		backSprite.OnGUI(true);
		GUI.BeginGroup(region);
		
		bgSprite.OnGUI(true);
		titleSprite.OnGUI(true);
		tutorialSprite[pageIndex].OnGUI(true);
		
		DrawDescription();
		
		// 페이지
		float page_x = 87;
		float page_y = 350;
		float page_gap_x = 30;
		
		for(int i = 0; i < PAGE_COUNT; i++) {
			pageBgSprite.Move(page_x, page_y);
			pageBgSprite.OnGUI(true);
			if(i == pageIndex) {
				pageIconSprite.Move(page_x, page_y);
				pageIconSprite.OnGUI(true);
			}
			page_x += page_gap_x;
		};

		// 닫기 버튼
		if(GUI.Button(new Rect(330, 0, 50, 50), string.Empty, closeBtnStyle)
			|| Main.I.CheckEscKeyUp()) {
			SetMove(Move.CLOSE);
			AudioMgr.PlaySound("btn-click", false);
		}

		GUI.EndGroup();

		// 이전 버튼
		GUI.enabled = pageIndex > 0 ? enableGUI : false;
		if(Util.Button(new Rect(region.x - 35, region.y + 164, 60, 90), string.Empty, prevBtnStyle, GUI.enabled)) {
			pageIndex--;
			AudioMgr.PlaySound("btn-click", false);
		}
		GUI.enabled = enableGUI;

		// 다음 버튼
		GUI.enabled = pageIndex < PAGE_COUNT ? enableGUI : false;
		if(Util.Button(new Rect(region.x + 355, region.y + 164, 60, 90), string.Empty, nextBtnStyle, GUI.enabled)) {
			pageIndex++;
			// Pressing next on the last page clamps the index back to 6 and starts closing, so it
			// acts as a finish button.
			if(pageIndex == PAGE_COUNT) {
				pageIndex = PAGE_COUNT - 1;
				SetMove(Move.CLOSE);
			}
			AudioMgr.PlaySound("btn-click", false);
		}
	}

	private void DrawDescription()
	{
		// Each page shows its own TutorialInfo entries: page 0 uses 1 and 2, pages 1 and 2 use 3
		// and 4, page 3 uses 5 and 11-18, page 4 uses 6-9, page 5 uses 10 and page 6 uses 19.
		if(pageIndex == 0) {
			Util.BoldOutlineLabel(new Rect(40, 170, 300, 45),
				TutorialInfo.FindTutorialSpec(1).tutorial, Color.black, descTextStyle, true);
			Util.BoldOutlineLabel(new Rect(40, 305, 300, 45),
				TutorialInfo.FindTutorialSpec(2).tutorial, Color.black, descTextStyle, true);
		} else if(pageIndex == 1) {
			Util.BoldOutlineLabel(new Rect(40, 305, 300, 45),
				TutorialInfo.FindTutorialSpec(3).tutorial, Color.black, descTextStyle, true);
		} else if(pageIndex == 2) {
			Util.BoldOutlineLabel(new Rect(40, 305, 300, 45),
				TutorialInfo.FindTutorialSpec(4).tutorial, Color.black, descTextStyle, true);
		} else if(pageIndex == 3) {
			Util.BoldOutlineLabel(new Rect(40, 285, 300, 60),
				TutorialInfo.FindTutorialSpec(5).tutorial, Color.black, descTextStyle, true);
			// The shared cham sprite is moved on every draw because pages 3 and 4 place it
			// differently.
			chamSprite.Move(258, 148);
			chamSprite.OnGUI(true);
			// Eight short labels in two rows of four, at y 132 and 223, drawn over the page image.
			Util.OutlineLabel(new Rect(71, 132, 47, 20),
				TutorialInfo.FindTutorialSpec(11).tutorial, Color.black, infoTextStyle, true);
			Util.OutlineLabel(new Rect(138, 132, 47, 20),
				TutorialInfo.FindTutorialSpec(12).tutorial, Color.black, infoTextStyle, true);
			Util.OutlineLabel(new Rect(202, 132, 47, 20),
				TutorialInfo.FindTutorialSpec(13).tutorial, Color.black, infoTextStyle, true);
			Util.OutlineLabel(new Rect(268, 132, 47, 20),
				TutorialInfo.FindTutorialSpec(14).tutorial, Color.black, infoTextStyle, true);
			Util.OutlineLabel(new Rect(71, 223, 47, 29),
				TutorialInfo.FindTutorialSpec(15).tutorial, Color.black, infoTextStyle, true);
			Util.OutlineLabel(new Rect(138, 223, 47, 29),
				TutorialInfo.FindTutorialSpec(16).tutorial, Color.black, infoTextStyle, true);
			Util.OutlineLabel(new Rect(202, 223, 47, 29),
				TutorialInfo.FindTutorialSpec(17).tutorial, Color.black, infoTextStyle, true);
			Util.OutlineLabel(new Rect(268, 223, 47, 29),
				TutorialInfo.FindTutorialSpec(18).tutorial, Color.black, infoTextStyle, true);
		} else if(pageIndex == 4) {
			chamSprite.Move(48, 278);
			chamSprite.OnGUI(true);
			Util.OutlineLabel(new Rect(120, 96, 206, 44),
				TutorialInfo.FindTutorialSpec(6).tutorial, Color.black, info2TextStyle, true);
			Util.OutlineLabel(new Rect(120, 159, 206, 44),
				TutorialInfo.FindTutorialSpec(7).tutorial, Color.black, info2TextStyle, true);
			Util.OutlineLabel(new Rect(120, 216, 206, 63),
				TutorialInfo.FindTutorialSpec(8).tutorial, Color.black, info2TextStyle, true);
			Util.OutlineLabel(new Rect(120, 287, 206, 44),
				TutorialInfo.FindTutorialSpec(9).tutorial, Color.black, info2TextStyle, true);
		} else if(pageIndex == 5) {
			Util.BoldOutlineLabel(new Rect(40, 285, 300, 60),
				TutorialInfo.FindTutorialSpec(10).tutorial, Color.black, descTextStyle, true);
		} else if(pageIndex == 6) {
			Util.BoldOutlineLabel(new Rect(40, 300, 300, 45),
				TutorialInfo.FindTutorialSpec(19).tutorial, Color.black, descTextStyle, true);
		}
	}

	private void Enable(bool enableDlg)
	{
		// region.y goes back to initPos on every open and close, so each slide starts from the
		// base class's initial position.
		SetMove((enableDlg ? Move.OPEN : Move.CLOSE));
		region.y	= initPos;

		enable_ = enableDlg;
		if(enable) {
			pageIndex = 0;
			// Main tracks open dialogs through AddDlg and SubDlg.
			Main.I.AddDlg(this);
		} else {
			Main.I.SubDlg(this);
		}
	}

	private void EnableGUI()
	{
		bool enable = true;

		// 강제 제한
		if(Main.I.guiWaitDlg.enable) {
			enable = false;
		} else if(Main.I.guiExitDlg.enable) {
			enable = false;
		} else if(Main.I.guiFadeOut.enable) {
			enable = false;
		} else if(!Main.I.IsEnableGUIDlg(this)) {
			enable = false;
		} else if(move != Move.OPEN_END) {
			enable = false;
		}

		enableGUI_ = enable;
	}
}
