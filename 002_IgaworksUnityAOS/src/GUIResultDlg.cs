/*
 * Draws the end-of-round result panel with Unity's immediate-mode GUI. A caller stores the round's
 * figures with SetResult, then calls Update each frame to advance animations and OnGUI to draw the
 * panel and handle its buttons. SetResult restarts the large score number from 0 toward the new
 * score, and Update adds a bubble effect once that count finishes. Whether the score beats the
 * passed best score picks the character animation and the best-score effect. The button handlers
 * run GoNext, which shows an interstitial ad and moves to level-up, rank-up or the next main
 * state.
 */
using UnityEngine;

public class GUIResultDlg
{
    // 리소스 ...............

    private GUISprite	        bgSprite;
    private GUISprite	        scoreBonusBgSprite;
	private GUISprite			titleSprite;
	private GUISprite			characterNormalSprite;
	private GUISprite			characterBestSprite;
    private GUISprite	        avatarSprite;
    private GUISprite	        itemSprite;
	private GUISprite			bestScoreEffectSprite;
    private GUITexNumber		scoreTextNumber;
	private GUIStyle			okBtnStyle;
    private GUIStyle			retryBtnStyle;
	private GUIStyle			facebookBtnStyle;
	private GUIStyle			kakaoBtnStyle;
	private GUIStyle			btnTextStyle;
	private GUIStyle			bestTextStyle;
	private GUIStyle			bestScoreTextStyle;
	private GUIStyle			baseTextStyle;
	
	// 변수 ...............

    private int					score_ = 0;
    private int					scoreBonusPercent_ = 0;
    private int					levelBonus_ = 0;
    private int					bestScore_ = 0;
	private int					maxCombos_ = 0;
    private int					exp_ = 0;
    private int					expBonusPercent_ = 0;
    private int					coin_ = 0;
    private int					coinBonusPercent_ = 0;
    /// <summary>
    /// Two avatar slots; a value of 0 marks an empty slot, because OnGUI draws a slot only when its
    /// index is above 0.
    /// </summary>
    private byte[]				avatar_ = new byte[2] {0,0};
    /// <summary>
    /// Three item slots; 255 marks an empty slot, because OnGUI draws a slot only below 255, so by
    /// default no item is drawn.
    /// </summary>
    private byte[]				item_ = new byte[3] {255,255,255};
	private bool				enableBestScore_ = false;

	private bool                enable_ = true;
    private bool                enableGUI_ = true;
    private Rect                region;


	// 프로퍼티 ...............

    public int score { get { return score_; } }
    public int scoreBonusPercent { get { return scoreBonusPercent_; } }
    public int levelBonus { get { return levelBonus_; } }
    public int bestScore { get { return bestScore_; } }
	public int maxCombos { get { return maxCombos_; } }
    public int exp { get { return exp_; } }
    public int expBonusPercent { get { return expBonusPercent_; } }
    public int coin { get { return coin_; } }
    public int coinBonusPercent { get { return coinBonusPercent_; } }
    /// <summary>
    /// Returns the field itself, so a caller writing into this array changes what OnGUI draws next.
    /// </summary>
    public byte[] avatar { get { return avatar_; } }
    public byte[] item { get { return item_; } }
	public bool	enableBestScore { get { return enableBestScore_; } }

    public bool enable
    {
        get { return enable_; }
        set { enable_ = value; }
    }

    public bool enableGUI
    {
        get { return enableGUI_; }
        set { enableGUI_ = value; }
    }

    // constructor ...............

    public GUIResultDlg()
    {
        bgSprite = GUIResMgr.LoadSprite("bg_score", 0, 0);
        scoreBonusBgSprite = GUIResMgr.LoadSprite("bg_version", 400, 140);
		characterNormalSprite = GUIResMgr.LoadSprite("effect_score-normal", 175, 0);
		characterNormalSprite.PlayAnim("effect_score-normal-anim");
		characterBestSprite = GUIResMgr.LoadSprite("effect_score-best", 175, 0);
		characterBestSprite.PlayAnim("effect_score-best-anim");
        avatarSprite = GUIResMgr.LoadSprite("icon_avatar", 0, 0);
        itemSprite = GUIResMgr.LoadSprite("icon_item", 0, 0);
		bestScoreEffectSprite = GUIResMgr.LoadSprite("effect_up", 0, 0);
		bestScoreEffectSprite.PlayAnim("effect_up-anim");
        scoreTextNumber = new GUITexNumber(240, 155, "effect_score", TextAlign.CENTER);
		scoreTextNumber.EnableComma();
		scoreTextNumber.SetNumber(0);

		okBtnStyle = new GUIStyle();
		okBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_146-green");
		okBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_146-green_pused");

		retryBtnStyle = new GUIStyle();
		retryBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_146-blue");
		retryBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_146-blue_pused");

		facebookBtnStyle = new GUIStyle();
		facebookBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_facebook");
		facebookBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_facebook_pused");

		kakaoBtnStyle = new GUIStyle();
		kakaoBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_kakao");
		kakaoBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_kakao_pused");

		btnTextStyle = new GUIStyle();
		btnTextStyle.alignment = TextAnchor.MiddleCenter;
		btnTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		btnTextStyle.fontSize = 22;
		btnTextStyle.normal.textColor = Color.white;

		bestTextStyle = new GUIStyle();
		bestTextStyle.alignment = TextAnchor.MiddleRight;
		bestTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		bestTextStyle.fontSize = 16;
		bestTextStyle.normal.textColor = new Color32(3, 252, 222, 255);

		bestScoreTextStyle = new GUIStyle();
		bestScoreTextStyle.alignment = TextAnchor.MiddleLeft;
		bestScoreTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		bestScoreTextStyle.fontSize = 22;
		bestScoreTextStyle.normal.textColor = Color.white;

		baseTextStyle = new GUIStyle();
		baseTextStyle.alignment = TextAnchor.MiddleCenter;
		baseTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		baseTextStyle.fontSize = 16;
		baseTextStyle.normal.textColor = Color.white;
		baseTextStyle.richText = true;

        // Must follow the bgSprite load because it takes that sprite's size. It is placed 54
        // pixels down and 100 pixels taller than the background, and every Rect inside OnGUI's
        // group is relative to it.
        region = new Rect(0, 54, bgSprite.width, bgSprite.height + 100);

        // Runs last so the title is loaded for the current language; calling SetInternational
        // again later swaps the title for a new language code.
        SetInternational();
    }

    public void SetInternational()
    {
        // The sprite name embeds the language code, so a code "en" loads "text_(en)score" at (28,
        // 95).
        titleSprite = GUIResMgr.LoadSprite("text_(" + Main.I.optionData.languageCode + ")score", 28, 95);
    }

    // update .............

    public void Update()
    {
		// A disabled panel skips its animations entirely, so they resume from where they stopped
		// when re-enabled.
		if(enable == false) {
			return;
		}

        ProcessScoreTextNumber();

		// Only the character animation that OnGUI will draw is advanced, matching the same
		// enableBestScore_ test there.
		if(enableBestScore_) {
			bestScoreEffectSprite.Update();
			characterBestSprite.Update();
		}
		else {
			characterNormalSprite.Update();
		}

        scoreTextNumber.Update();

    }

    private void ProcessScoreTextNumber()
    {
        // Checking IsBubbleEffect keeps the 0.5 bubble effect from being restarted on every frame
        // after the count-up ends.
        if (scoreTextNumber.IsCountEffectComplete() && !scoreTextNumber.IsBubbleEffect())
        {
            scoreTextNumber.SetBubbleEffect(0.5f);
        }
    }

    // OnGUI .............

    public void OnGUI()
    {
        if (!enable)
	    {
		    return;
	    }

        // GUI.enabled is Unity's global GUI state, so this value also applies to any GUI code
        // drawn after this panel in the same pass.
        GUI.enabled = enableGUI;

		// Drawn before BeginGroup, so this effect's coordinates are screen-relative and not offset
		// by region.
		if(enableBestScore) {
			bestScoreEffectSprite.OnGUI ();
		}

        GUI.BeginGroup(region);
        
		bgSprite.OnGUI();
		titleSprite.OnGUI();

		if(enableBestScore) {
			characterBestSprite.OnGUI();
		}
		else {
			characterNormalSprite.OnGUI();
		}

		// BEST

		Util.BoldOutlineLabel(new Rect(202, 103, 100, 29), "BEST", 
			3, new Color32(4, 79, 49, 255), bestTextStyle);
		// "#,##0" inserts group separators and keeps a single zero, e.g. 1234567 gives "1,234,567"
		// and 0 gives "0".
		Util.BoldOutlineLabel(new Rect(307, 103, 173, 29), bestScore.ToString("#,##0"), 
			3, new Color32(4, 79, 49, 255), bestScoreTextStyle);

        // 최종 점수

        scoreTextNumber.OnGUI();

		// 가중치 점수

		scoreBonusBgSprite.OnGUI();
		// baseTextStyle is shared by several labels, so each label sets the alignment it needs
		// right before drawing.
		baseTextStyle.alignment = TextAnchor.MiddleCenter;
		// The label takes the bonus background's position and width with a fixed height of 65,
		// showing e.g. "+15" for a percent of 15.
		Util.BoldOutlineLabel(new Rect(scoreBonusBgSprite.pos.x, scoreBonusBgSprite.pos.y, 
			scoreBonusBgSprite.width, 65), "+" + scoreBonusPercent.ToString(), Color.black, baseTextStyle);

		// 레벨 보너스

		baseTextStyle.alignment = TextAnchor.MiddleRight;
		// The caption comes from the system text table and is right-aligned so it meets the
		// centered value drawn at x 232.
		Util.BoldOutlineLabel(new Rect(52, 222, 166, 26),
			SystemTextInfo.FindSysTextSpec(149).description + " :", new Color32(101, 64, 46, 255), baseTextStyle);
		baseTextStyle.alignment = TextAnchor.MiddleCenter;
		Util.BoldOutlineLabel(new Rect(232, 222, 154, 26), 
			"+" + levelBonus.ToString("#,##0"), new Color32(50, 36, 27, 255), baseTextStyle);
		
		// Max 콤보

		baseTextStyle.alignment = TextAnchor.MiddleRight;
		Util.BoldOutlineLabel(new Rect(52, 261, 166, 26),
			SystemTextInfo.FindSysTextSpec(130).description + " :", new Color32(101, 64, 46, 255), baseTextStyle);
		baseTextStyle.alignment = TextAnchor.MiddleCenter;
		Util.BoldOutlineLabel(new Rect(232, 261, 125, 26), 
			maxCombos.ToString("#,##0"), new Color32(50, 36, 27, 255), baseTextStyle);

		// EXP

		GUI.Label(new Rect(92, 302, 140, 46), 
			exp.ToString("#,##0") + "<color=#faf856>(" + expBonusPercent.ToString() + "%)</color>", 
				baseTextStyle);

		// Coin

		GUI.Label(new Rect(285, 302, 140, 46), 
			coin.ToString("#,##0") + "<color=#faf856>(" + coinBonusPercent.ToString() + "%)</color>", 
				baseTextStyle);
			
		// Avatar

		if(avatar[0] > 0) {
			// One sprite serves both avatar slots: each draw sets the image index and position
			// just before OnGUI, so the order of these three calls matters.
			avatarSprite.SetImgIndex(avatar[0]);
			avatarSprite.Move(58, 361);
			avatarSprite.OnGUI();
		}

		if(avatar[1] > 0) {
			avatarSprite.SetImgIndex(avatar[1]);
			avatarSprite.Move(121, 361);
			avatarSprite.OnGUI();
		}

		// Item

		if(item[0] < 255) {
			// Same reuse as the avatar sprite; each item slot at x 243, 306 and 369 is drawn
			// independently, so a gap such as only item[2] set still draws in the third position.
			itemSprite.SetImgIndex(item[0]);
			itemSprite.Move(243, 361);
			itemSprite.OnGUI();
		}
		
		if(item[1] < 255) {
			itemSprite.SetImgIndex(item[1]);
			itemSprite.Move(306, 361);
			itemSprite.OnGUI();
		}
		
		if(item[2] < 255) {
			itemSprite.SetImgIndex(item[2]);
			itemSprite.Move(369, 361);
			itemSprite.OnGUI();
		}

		// 버튼

		if(Main.I.guiLevelupDlg.enable == true
			|| Main.I.guiRankupDlg.enable == true)
		{
			// With a level-up or rank-up dialog pending, only the OK button is shown, centered at
			// x 167; releasing Escape triggers it as well.
			if(GUI.Button(new Rect(167, 450, 146, 72), string.Empty, okBtnStyle)
				|| Main.I.CheckEscKeyUp())
			{
                // The next main state is set before GoNext so it is in place whichever branch
                // GoNext takes.
                Main.I.gameResult.SetNextMainState(Main.MainState.MAIN_MENU);
                GoNext();
				AudioMgr.PlaySound("btn-click");
			}

			// The button has empty text and the label is drawn after it over the same Rect, so the
			// outlined caption sits on top of the button texture.
			Util.BoldOutlineLabel(new Rect(167, 450, 146, 72), SystemTextInfo.FindSysTextSpec(89).description, 
				new Color32(45, 124, 16, 255), btnTextStyle);
		}
		else 
		{
			// Without a pending dialog, OK moves left to x 80 and a second button appears at x
			// 255; Escape triggers only OK.
			if(GUI.Button(new Rect(80, 450, 146, 72), string.Empty, okBtnStyle)
				|| Main.I.CheckEscKeyUp())
			{
                Main.I.gameResult.SetNextMainState(Main.MainState.MAIN_MENU);
                GoNext();
				AudioMgr.PlaySound("btn-click");
			}
			
			Util.BoldOutlineLabel(new Rect(80, 450, 146, 72), SystemTextInfo.FindSysTextSpec(89).description, 
				new Color32(45, 124, 16, 255), btnTextStyle);
            
            if (GUI.Button(new Rect(255, 450, 146, 72), string.Empty, retryBtnStyle))
			{
				// Targets the STORE state and selects its item tab before GoNext, so the store
				// opens on that tab.
				Main.I.gameResult.SetNextMainState(Main.MainState.STORE);
				Main.I.store.SetBaseTap(Store.Tap.ITEM);
                GoNext();
				AudioMgr.PlaySound("btn-click");
			}
                
			Util.BoldOutlineLabel(new Rect(255, 450, 146, 72), SystemTextInfo.FindSysTextSpec(147).description, 
				new Color32(1, 71, 129, 255), btnTextStyle);
		}

		GUI.EndGroup();
	}

    /// <summary>
    /// The interstitial ad is requested on every exit path. When both dialogs are enabled, level-up
    /// wins because it is tested first.
    /// </summary>
    private void GoNext() {
        Main.I.guiAdvertising.ShowInterstitialAd();

        if (Main.I.guiLevelupDlg.enable == true) {
            Main.I.gameResult.SetState(GameResult.State.LEVEL_UP);
        }
        else if (Main.I.guiRankupDlg.enable == true) {
            Main.I.gameResult.SetState(GameResult.State.RANK_UP);
        }
        else {
            Main.I.gameResult.GoNextMainState();
        }
    }

	/// <summary>
	/// _avatar needs at least 2 elements and _item at least 3, otherwise indexing throws. Values
	/// are copied into the existing arrays, so the caller may reuse its own arrays afterward.
	/// </summary>
	public void SetResult(int _score, int _scoreBonusPercent, int _levelBonus, int _bestScore, 
			int _maxCombos, int _exp, int _expBonusPercent, int _coin, int _coinBonusPercent, 
				byte[] _avatar, byte[] _item)
	{
		score_ = _score;
		scoreBonusPercent_ = _scoreBonusPercent;
		levelBonus_ = _levelBonus;
		bestScore_ = _bestScore;
		maxCombos_ = _maxCombos;
		exp_ = _exp;
		expBonusPercent_ = _expBonusPercent;
		coin_ = _coin;
		coinBonusPercent_ = _coinBonusPercent;
        avatar_[0] = _avatar[0];
        avatar_[1] = _avatar[1];
        item_[0] = _item[0];
        item_[1] = _item[1];
        item_[2] = _item[2];

        // Resetting to 0 before setting the target makes the number count up from zero each time,
        // e.g. 0 to 12000 for a score of 12000.
        scoreTextNumber.SetNumber(0);
		scoreTextNumber.SetTargetNumber(score);

		// The comparison is strict, so a score equal to the best, e.g. 5000 against 5000, shows
		// the normal character and no best-score effect.
		enableBestScore_ = (score > bestScore) ? true : false;
	}

}
