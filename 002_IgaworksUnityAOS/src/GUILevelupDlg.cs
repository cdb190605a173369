/*
 * Shows the level-up result: the new level, its bonus percent and candy reward, animated larva
 * sprites and, on some levels, a league-up banner. SetLevelUp decides whether the dialog shows at
 * all by comparing the user's level with the earlier level, and it loads the bonus values from the
 * level table. Update advances the ping-pong effects that drive angle and scale. OnGUI draws the
 * dialog and sends the bonus request when OK or Esc is pressed. GoNext then picks the next result
 * state.
 */
using UnityEngine;

public class GUILevelupDlg
{
	PingPongEffect tittleEffect = new PingPongEffect(-5, 5, 0.8f, 0, true);
	PingPongEffect leagueUpEffect = new PingPongEffect(0.8f, 1, 0.7f, 0, true);
	
	PingPongEffect yellowEffect = new PingPongEffect(0.8f, 1, 0.5f, 0, true);
	PingPongEffect redEffect = new PingPongEffect(0.8f, 1, 0.5f, 0, false);
	
	GUISprite bgSprite;
	
	GUISprite levelBgSprite;
	GUISprite candyBgSprite;
	GUISprite levelUpTextSprite;
	GUISprite leagueUpTextSprite;
	
	GUISprite yellowSprite;
	GUISprite redSprite;
	GUISprite candySprite;
	GUISprite effectSprite;

	GUIStyle	btnStyle;
	GUIStyle	levelTextStyle;
	GUIStyle	levelBonusTextStyle;
	GUIStyle	candyTextStyle;
	GUIStyle	btnTextStyle;
	
	int level = 1;
	float levelBonusPercent = 0;
	int levelBonusCandy = 0;
	bool enableLeagueUp = false;
	
	
	/// <summary>
	/// Starts true, but SetLevelUp overwrites it, so SetLevelUp must run before the first Update or
	/// OnGUI.
	/// </summary>
	bool enable_ = true;
	bool enableGUI_ = true;
	
	public GUILevelupDlg()
	{
		// bg
		bgSprite = GUIResMgr.LoadSprite("img_level-up", 0, 0);
		
		levelBgSprite = GUIResMgr.LoadSprite("bg_level-up2", 140, 217);
		candyBgSprite = GUIResMgr.LoadSprite("bg_version", 374, 280);
		levelUpTextSprite = GUIResMgr.LoadSprite ("text_level-up", 240, 180);
		levelUpTextSprite.alignment = GUISprite.Alignment.MiddleCenter;
		
		yellowSprite = GUIResMgr.LoadSprite("img_larva-yellow", 73, 499);
		yellowSprite.alignment = GUISprite.Alignment.LowerCenter;
		
		redSprite = GUIResMgr.LoadSprite("img_larva-red", 390, 469);
		redSprite.alignment = GUISprite.Alignment.LowerCenter;
		
		candySprite = GUIResMgr.LoadSprite ("icon_candy", 367, 285);
		
		effectSprite = GUIResMgr.LoadSprite("effect_up", 0, 0);
		effectSprite.PlayAnim("effect_up-anim");
		
		// btn
		btnStyle = new GUIStyle();
		btnStyle.normal.background = GUIResMgr.FindTexture2D("btn_146-green");
		btnStyle.active.background = GUIResMgr.FindTexture2D("btn_146-green_pused");
		
		// text
		levelTextStyle = new GUIStyle();
		levelTextStyle.alignment = TextAnchor.MiddleCenter;
		levelTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		levelTextStyle.fontSize = 48;
		levelTextStyle.normal.textColor = new Color32(255, 220, 0, 255);
		
		levelBonusTextStyle = new GUIStyle();
		levelBonusTextStyle.alignment = TextAnchor.MiddleCenter;
		levelBonusTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		levelBonusTextStyle.fontSize = 16;
		levelBonusTextStyle.normal.textColor = Color.white;

		candyTextStyle = new GUIStyle();
		candyTextStyle.alignment = TextAnchor.MiddleCenter;
		candyTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		candyTextStyle.fontSize = 18;
		candyTextStyle.normal.textColor = new Color32(64, 26, 5, 255);
		
		btnTextStyle = new GUIStyle();
		btnTextStyle.alignment = TextAnchor.MiddleCenter;
		btnTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		btnTextStyle.fontSize = 22;
		btnTextStyle.normal.textColor = Color.white;
		
		SetInternational ();
	}
	public bool enable {
		get {
			return enable_;
		}
	}
	
	public bool enableGUI {
		get {
			return enableGUI_;
		}
		set {
			enableGUI_ = value;
		}
	}

	public void SetInternational()
	{
		leagueUpTextSprite = GUIResMgr.LoadSprite ("text_(" + Main.I.optionData.languageCode + ")league-up", 240, 475);
		leagueUpTextSprite.alignment = GUISprite.Alignment.MiddleCenter;
	}
	
	public void Update()
	{
		if (enable == false) {
			return;
		}
		
		effectSprite.Update();
		// The title's rotation follows the first effect each frame, so it swings back and forth.
		levelUpTextSprite.angle = tittleEffect.Update();
		
		float rate = yellowEffect.Update ();
		// Width and height move in opposite directions: a rate of 0.8 gives a scale of (1.0, 0.8)
		// and a rate of 1 gives (0.8, 1). With the lower-center alignment, the larva squashes and
		// stretches on its base.
		yellowSprite.scale = new Vector2(0.8f + (1 - rate), rate);
		
		rate = redEffect.Update ();
		redSprite.scale = new Vector2(0.8f + (1 - rate), rate);

		// The league-up effect advances only while the banner is shown.
		if (enableLeagueUp) {
			rate = leagueUpEffect.Update();
			leagueUpTextSprite.scale = new Vector2(rate, rate);
		}
	}
	
	
	public void OnGUI()
	{
		if (enable == false) {
			return;
		}
		
		GUI.enabled = enableGUI;
		
		// Drawn first, so the animated effect sits behind the panel.
		effectSprite.OnGUI(true);
		
		bgSprite.OnGUI(true);
		levelUpTextSprite.OnGUI(true);
		
		levelBgSprite.OnGUI(true);
		
		Util.BoldOutlineLabel(new Rect(140, 275, 200, 57), level.ToString(), 2, 
		                      new Color32(3, 137, 126, 255), levelTextStyle, true);
		Util.BoldOutlineLabel(new Rect(140, 335, 200, 18), SystemTextInfo.FindSysTextSpec(149).description, 2, 
		                      new Color32(36, 75, 104, 255), levelBonusTextStyle, true);
		Util.BoldOutlineLabel(new Rect(140, 353, 200, 18), levelBonusPercent.ToString("0.#") + "%", 2, 
		                      new Color32(36, 75, 104, 255), levelBonusTextStyle, true);
		
		yellowSprite.OnGUI(true);
		redSprite.OnGUI(true);
		
		candyBgSprite.OnGUI(true);
		candySprite.OnGUI (true);
		Util.BoldOutlineLabel (new Rect (candyBgSprite.pos.x + 30, candyBgSprite.pos.y + 18, candyBgSprite.width - 30, 30),
		                       "+" + levelBonusCandy.ToString (), Color.white, candyTextStyle, true);
		
		if (enableLeagueUp) {
			leagueUpTextSprite.OnGUI(true);
		}
		
		// OK or Esc only sends the bonus request with the candy amount; the dialog stays enabled,
		// because only SetLevelUp changes enable_.
		if (GUI.Button(new Rect(167, 533, 146, 72), string.Empty, btnStyle) || Main.I.CheckEscKeyUp()) {
			Main.I.SendCS_SET_LEVELUP_BONUS_REQ((uint)levelBonusCandy);
			
			AudioMgr.PlaySound("btn-click", false);
		}
		Util.BoldOutlineLabel(new Rect(167, 533, 146, 72), "OK", new Color32(45, 124, 16, 255), 
		                       btnTextStyle, true);

	}
	
	public void GoNext()
	{
		// Rank-up takes priority: if its dialog is enabled the result goes to the RANK_UP state,
		// otherwise on to the next main state.
		if (Main.I.guiRankupDlg.enable) {
			Main.I.gameResult.SetState(GameResult.State.RANK_UP);
		} else {
			Main.I.gameResult.GoNextMainState();
		}
	}
	
	public void SetLevelUp(int oldLevel)
	{
		level = Main.I.user.GetLevel ();
		// Shows only when the level rose; otherwise the bonus fields keep their previous values
		// and are not drawn.
		enable_ = level > oldLevel ? true : false;

		if (enable == true) {
			LevelInfo.LevelSpec levelSpec = LevelInfo.FindLevelSpec(level);
			levelBonusPercent = levelSpec.bonusPercent;
			levelBonusCandy = levelSpec.bonusCash;

			// League-up shows on every tenth level below 100, e.g. 30 yes, 35 no, 100 no.
			if (level < 100 && level % 10 == 0) {
				enableLeagueUp = true;
			} else {
				enableLeagueUp = false;
			}
		}
	}
}
