/*
 * Shows a scrollable grid of country flags, lets the player pick one, and sends a national-flag
 * change request. The enable setter starts the slide and resets the selection to the user's
 * current country. Update then moves the dialog and pulses the highlight's alpha, and OnGUI draws
 * the grid, the OK button and the close button inside region. flagIndex and the highlight alpha
 * are shared with the pick handler in DrawFlag, which restarts the pulse on every pick.
 */
using UnityEngine;
	
public class GUIChangeFlagDlg : GUIMoveBaseDlg
{
	private GUISprite bgSprite;			// 배경
	private GUISprite flagBGSprite;

	private GUISprite titleSprite;
	
	private GUISprite flagSprite;		// 국기들
	private GUISprite okTextSprite;
	
	private GUISprite selectSprite;		// 선택 표시 아이콘
	
	private GUISprite backSprite;
	
	private GUIStyle okBtnStyle;
    private GUIStyle closeBtnStyle;

    public ScrollData scrollData = new ScrollData();							// 스크롤 위치 
	
	private int flagIndex = 0;											// 선택한 국기 인덱스
	/// <summary>
	/// ProcessSelectIconAlpha pulses this between 0 and 1, and selectIconAlphaInc holds the current
	/// direction.
	/// </summary>
	private float selectIconAlpha = 0.0f;
	private bool selectIconAlphaInc = true;
	
	bool enable_ = false;
	public bool enable 
	{
		get { return enable_;  }
		set { Enable(value);}
    }

    bool enableGUI_ = true;
    public bool enableGUI
    {
        get { return enableGUI_; }
    }
	
	public GUIChangeFlagDlg()
	{
		bgSprite 		= GUIResMgr.LoadSprite("bg_pop0");
		flagBGSprite 	= GUIResMgr.LoadSprite("bg_pop1_m", 47, 62);
		
		flagSprite 		= GUIResMgr.LoadSprite("icon_flag");
		selectSprite 	= GUIResMgr.LoadSprite("icon_flag_on");
		okTextSprite 		= GUIResMgr.LoadSprite("text_ok", 140, 332);
		
		backSprite	 	= GUIResMgr.LoadSprite("bg_white-box");
		backSprite.Size(Util.WIDTH, Util.HEIGHT);
		backSprite.color = new UnityEngine.Color32(0, 0, 0, 200);
		
		okBtnStyle = new GUIStyle();
		okBtnStyle.normal.background 	= GUIResMgr.FindTexture2D("btn_174-green");
		okBtnStyle.active.background	= GUIResMgr.FindTexture2D("btn_174-green_pused");
		
		closeBtnStyle = new GUIStyle();
        closeBtnStyle.normal.background 	= GUIResMgr.FindTexture2D("btn_close");
        closeBtnStyle.active.background		= GUIResMgr.FindTexture2D("btn_close_pused");
		
		region			= new Rect(Global.posX + 50, Global.posY + 134, 
            bgSprite.width, bgSprite.height + 100);
		
		targetPos = region.y;
		
		SetInternational();
	}
	
	public void SetInternational()
	{
		titleSprite 		= GUIResMgr.LoadSprite("tittle_pop(" + Main.I.optionData.languageCode + ")", 60, 18);
		titleSprite.SetImgIndex(1);
	}
	//-----------------------------------------------------------------------------------------------------
	public void Update()
	{
        if (ProcessMove(20.0f) == Move.CLOSE_END)
		{
			enable = false;
		}
        if (enable == false)
			return;

		ProcessSelectIconAlpha();
	}
	
	/// <summary>
	/// Alpha changes by deltaTime each frame, clamping at 1 and 0 and reversing direction there, so
	/// one full fade up and down takes about two seconds.
	/// </summary>
	private void ProcessSelectIconAlpha()
	{
		float dt = UnityEngine.Time.deltaTime;
		if(selectIconAlphaInc == true)
		{
			selectIconAlpha += dt;
			if(selectIconAlpha >= 1.0f)
			{
				selectIconAlpha 	= 1.0f;
				selectIconAlphaInc	= false;
			}
		}
		else
		{
			selectIconAlpha -= dt;
			if(selectIconAlpha <= 0.0f)
			{
				selectIconAlpha = 0.0f;
				selectIconAlphaInc	= true;
			}
		}
	}

	public void OnGUI()
	{
        if (enable == false)
			return;

        EnableGUI();
        GUI.enabled = enableGUI;

		backSprite.OnGUI(true);
		
        GUI.BeginGroup(region);
		bgSprite.OnGUI(true);
		titleSprite.OnGUI(true);
		flagBGSprite.OnGUI(true);
		// 국기들 리스트
		DrawFlagList();

		// OK : FlagIndex 인덱스 변경
		if(GUI.Button(new Rect(140 - 37, 380 - 72, 174, 80), "", okBtnStyle) == true)
		{
            // Confirming the country the user already has just closes the dialog. Otherwise the
            // change request is sent and the dialog stays open.
            if (flagIndex == Util.GetFlagIndex(Main.I.user.countryCode_))
            {
                SetMove(Move.CLOSE);
            }
            else
            {
                // 국가 변경 요청
                Main.I.SendCS_CHANGE_NATIONAL_FLAG_REQ((byte)flagIndex);
            }
			AudioMgr.PlaySound("btn-click");
		}
		okTextSprite.OnGUI(true);
		
		// x버튼
		if (GUI.Button(new Rect(342 - 12, Global.posY + 0, 50, 50), "", closeBtnStyle)
            || Main.I.CheckEscKeyUp())
		{
			SetMove(Move.CLOSE);
			AudioMgr.PlaySound("btn-click");
		}
		GUI.EndGroup();
	}
	
	private void DrawFlagList()
	{
		int xCount 			= 6;
		
		float x				= 5;
		float y				= 5;
		
		float xInterval	 	= 42;
		float yInterval		= 42;
		
		Rect scrollRect		= new Rect(Global.posX + 61, Global.posY + 71, 262, 170);
        // The content height covers whole rows plus 5 pixels of margin at the top and bottom. For
        // 30 codes it is 5 + 42 × (1 + 5) + 5 = 262.
        Rect flagListRect       = new Rect(0, 0, scrollRect.width, y + yInterval * (1 + Util.countyCode.Length / xCount) + y);

        scrollData.scrollPosition = GUI.BeginScrollView(scrollRect, scrollData.scrollPosition, flagListRect, GUIStyle.none, GUIStyle.none);

		for(uint i = 0; i < Util.countyCode.Length; i++)
		{	
			// There are six flags per row, 42 pixels apart, so index 7 lands in column 1, row 1 at
			// (47, 47).
			float flagX = x + (i % xCount) * xInterval;
			float flagY = y + (i / xCount) * yInterval;			
			
			float flagYUI = flagY - scrollData.scrollPosition.y;
			// Only rows overlapping the 170-pixel-high view are drawn. With a scroll of 100, row 0
			// sits at -95 and is skipped, while row 3 at 31 is drawn.
			if(flagYUI > -yInterval && flagYUI < scrollRect.height)
                DrawFlag(i, flagX, flagY);
		}
		
		// 선택된 국기 표시
		selectSprite.Move(x + ((flagIndex % xCount) * xInterval) - 5, y + ((flagIndex / xCount) * yInterval) - 5);
		// The highlight has just been placed 5 pixels up and left of the selected flag's cell, and
		// its alpha follows the pulse.
		selectSprite.color.a = selectIconAlpha;	
		selectSprite.OnGUI(true);
		
		GUI.EndScrollView();	
		
		// Scroll input is handled with the view rectangle offset by region's position, because
		// scrollRect is relative to the group.
		scrollData.OnScroll(new Rect(region.x + scrollRect.x, region.y + scrollRect.y, scrollRect.width, scrollRect.height));
	}
	
	private void DrawFlag(uint index, float x, float y)
	{
		flagSprite.SetImgIndex(index);
		flagSprite.Move(x, y);
		flagSprite.OnGUI(true);

		// An invisible button over the flag's drawn rectangle makes the flag clickable. A pick
		// restarts the highlight pulse from 0.
		if(GUI.Button(flagSprite.drawRect, "", GUIStyle.none))
		{
			flagIndex = (byte)index;
			selectIconAlpha = 0.0f;
			selectIconAlphaInc = true;
			
			AudioMgr.PlaySound("btn-click");	
		}
	}
	
	public int	GetFlagIndex()
	{
		return flagIndex;
	}

	void Enable(bool enableDlg)
	{
		SetMove(enableDlg ? Move.OPEN : Move.CLOSE);
		region.y			= initPos;

		enable_ = enableDlg;

		if (enable == true)
		{
			// Every opening selects the user's current country and restarts the pulse.
			flagIndex = Util.GetFlagIndex(Main.I.user.countryCode_);
			selectIconAlpha = 0.0f;
			selectIconAlphaInc = true;
			
			Main.I.AddDlg(this);
		}
		else
		{
			Main.I.SubDlg(this);
		}
	}

    /// <summary>
    /// Input stays off while the wait, exit or fade-out overlay is shown, while Main.IsEnableGUIDlg
    /// rejects this dialog, or while the slide is not at OPEN_END.
    /// </summary>
    private void EnableGUI()
    {
        bool enable = true;

        if (Main.I.guiWaitDlg.enable == true)
        {
            enable = false;
        }
        else if (Main.I.guiExitDlg.enable == true)
        {
            enable = false;
        }
        else if (Main.I.guiFadeOut.enable == true)
        {
            enable = false;
        }
        else if (Main.I.IsEnableGUIDlg(this) == false)
        {
            enable = false;
        }
        else if (this.move != Move.OPEN_END)
        {
            enable = false;
        }

        enableGUI_ = enable;
    }
}
