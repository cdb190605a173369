/*
 * Shows an animated rank-up dialog when any of the player's world, league or friends ranks has
 * improved. SetRankUp compares the old ranks with the user's current ones, decides whether the
 * dialog is enabled, and stores the score, flag index and per-category rank changes. Update
 * advances the sprite animations and scales each frame, and OnGUI draws the dialog from back to
 * front. It draws three rank rows, the OK button and the share buttons. Because enable_ starts
 * true, Update and OnGUI also run before SetRankUp is called, with a zero score and zero rank
 * changes.
 */
using UnityEngine;

public class GUIRankupDlg {
	/// <summary>
	/// The numeric values 0, 1 and 2 index both rankBgSprite and changeRank, so reordering members
	/// would pair a category with the wrong row and delta.
	/// </summary>
	enum RankType {
		WORD,
		LEAGUE,
		FRIENDS,
	}



	/// <summary>
	/// Update assigns each effect's output to a sprite: the title swing angle, or the y-scale of
	/// the arrows and larvae.
	/// </summary>
	PingPongEffect tittleEffect;
	PingPongEffect upIconEffect;
	PingPongEffect downIconEffect;
	PingPongEffect yellowEffect;
	PingPongEffect redEffect;

	GUISprite bgSprite;
	GUISprite scoreBGSprite;
	GUISprite rankUpTextSprite;
	GUISprite rankIconSprite;
	GUISprite avatarSprite;
	GUISprite flagSprite;
	GUISprite yellowSprite;
	GUISprite redSprite;
	GUISprite effectSprite;
	GUISprite rankUpEffectSprite;

	GUIStyle okBtnStyle;
	GUIStyle shareBtnStyle;
	GUIStyle facebookBtnStyle;
	GUIStyle kakaoBtnStyle;
	GUIStyle rankTextStyle;
	GUIStyle levelTextStyle;
	GUIStyle nameTextStyle;
	GUIStyle scoreTextStyle;
	GUIStyle baseTextStyle;
	GUIStyle btnTextStyle;

	/// <summary>
	/// The three row backgrounds sit 110 px apart vertically, starting at y 195.
	/// </summary>
	GUISprite[] rankBgSprite= new GUISprite[3];
	/// <summary>
	/// DrawRank uses index 2 for first place, index 1 for second or third, and index 0 for every
	/// other rank.
	/// </summary>
	GUISprite[] listBGSprite = new GUISprite[4];
	/// <summary>
	/// Index 0 is the no-change icon, 1 is the up arrow and 2 is the down arrow, chosen through
	/// SetImgIndex.
	/// </summary>
	GUISprite[] updownIconSprite = new GUISprite[3];
	/// <summary>
	/// Holds old rank minus new rank per category, so a positive value means the rank number
	/// dropped, which is an improvement.
	/// </summary>
	int[] changeRank = new int[3];


	int score;
	uint flagIndex;


	private bool enable_ = true;
	/// <summary>
	/// OnGUI copies this into GUI.enabled, so setting it false greys out every button in the dialog
	/// without hiding it.
	/// </summary>
	private bool enableGUI_ = true;


	public GUIRankupDlg () {
		tittleEffect = new PingPongEffect( -5.0f, +5.0f, 0.8f, 0.0f, true );
		upIconEffect = new PingPongEffect( 0.6f, 1.0f, 0.5f, 0.0f, true );
		downIconEffect = new PingPongEffect( 0.6f, 1.0f, 0.5f, 0.0f, true );
		yellowEffect = new PingPongEffect( 0.8f, 1.0f, 0.5f, 0.0f, true );
		redEffect = new PingPongEffect( 0.8f, 1.0f, 0.5f, 0.0f, false );

		bgSprite = GUIResMgr.LoadSprite ("img_level-up", 0, 0);
		rankBgSprite [0] = GUIResMgr.LoadSprite ("bg_rank-up1", 45.0f, 195.0f);
		rankBgSprite [1] = GUIResMgr.LoadSprite ("bg_rank-up2", 45.0f, 305.0f);
		rankBgSprite [2] = GUIResMgr.LoadSprite ("bg_rank-up3", 45.0f, 415.0f);
		listBGSprite [0] = GUIResMgr.LoadSprite ("bg_info1", 0, 0);
		listBGSprite [1] = GUIResMgr.LoadSprite ("bg_info2", 0, 0);
		listBGSprite [2] = GUIResMgr.LoadSprite ("bg_info3", 0, 0);
		listBGSprite[3] = GUIResMgr.LoadSprite("bg_info4", 0, 0);
		scoreBGSprite = GUIResMgr.LoadSprite ("bg_info_score", 0, 0);
		rankUpTextSprite = GUIResMgr.LoadSprite ("text_rank-up", 240.0f, 100.0f);
		rankUpTextSprite.alignment = GUISprite.Alignment.MiddleCenter;
		updownIconSprite[0] = GUIResMgr.LoadSprite ("icon_up-down", 0, 0);
		updownIconSprite[0].SetImgIndex (0);
		updownIconSprite[1] = GUIResMgr.LoadSprite ("icon_up-down", 0, 0);
		updownIconSprite[1].SetImgIndex (1);
		updownIconSprite[1].alignment = GUISprite.Alignment.LowerCenter;
		updownIconSprite[2] = GUIResMgr.LoadSprite ("icon_up-down", 0, 0);
		updownIconSprite[2].SetImgIndex (2);
		updownIconSprite[2].alignment = GUISprite.Alignment.UpperCenter;
		rankIconSprite = GUIResMgr.LoadSprite ("icon_rank", 0, 0);
		avatarSprite = GUIResMgr.LoadSprite ("icon_avatar", 0, 0);
		flagSprite = GUIResMgr.LoadSprite ("icon_flag", 0, 0);
		yellowSprite = GUIResMgr.LoadSprite ("img_larva-yellow", 73.0f, 720.0f);
		yellowSprite.alignment = GUISprite.Alignment.LowerCenter;
		redSprite = GUIResMgr.LoadSprite ("img_larva-red", 390.0f, 229.0f);
		redSprite.alignment = GUISprite.Alignment.LowerCenter;
		effectSprite = GUIResMgr.LoadSprite ("effect_up", 0, 0);
		effectSprite.PlayAnim ("effect_up-anim");
		rankUpEffectSprite = GUIResMgr.LoadSprite ("effect_rank-up", 0, 0);
		rankUpEffectSprite.PlayAnim ("effect_rank-up-anim");

		okBtnStyle = new GUIStyle();
		okBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_146-green");
		okBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_146-green_pused");
		
		shareBtnStyle = new GUIStyle();
		shareBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_146-yellow");
		shareBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_146-yellow_pused");
		
		facebookBtnStyle = new GUIStyle();
		facebookBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_facebook");
		facebookBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_facebook_pused");
		
		kakaoBtnStyle = new GUIStyle();
		kakaoBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_kakao");
		kakaoBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_kakao_pused");
		
		btnTextStyle = new GUIStyle();

		rankTextStyle = new GUIStyle();
		rankTextStyle.alignment = TextAnchor.MiddleCenter;
		rankTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		rankTextStyle.fontSize = 12;
		rankTextStyle.normal.textColor = Color.white;

		levelTextStyle = new GUIStyle();
		levelTextStyle.alignment = TextAnchor.MiddleLeft;
		levelTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		levelTextStyle.fontSize = 12;
		levelTextStyle.normal.textColor = new Color32(255, 234, 0, 255);

		nameTextStyle = new GUIStyle();
		nameTextStyle.alignment = TextAnchor.MiddleLeft;
		nameTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		nameTextStyle.fontSize = 14;
		nameTextStyle.normal.textColor = Color.white;
		
		scoreTextStyle = new GUIStyle();
		scoreTextStyle.alignment = TextAnchor.MiddleRight;
		scoreTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		scoreTextStyle.fontSize = 18;
		scoreTextStyle.normal.textColor = Color.white;
		
		baseTextStyle = new GUIStyle();
		baseTextStyle.alignment = TextAnchor.MiddleLeft;
		baseTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		baseTextStyle.fontSize = 16;
		baseTextStyle.normal.textColor = Color.white;

		btnTextStyle = new GUIStyle();
		btnTextStyle.alignment = TextAnchor.MiddleCenter;
		btnTextStyle.font = TextMgr.FindFont("nanumfont-bold");
		btnTextStyle.fontSize = 22;
		btnTextStyle.normal.textColor = Color.white;

	}


	public bool enable {
		get { return enable_; }
	}
	public bool enableGUI {
		get { return enableGUI_; }
		set { enableGUI_ = value; }
	}
	
	
	public void Update () {
		if ( !enable ) {
			return;
		}

		// Only the up and down arrows pulse; the neutral icon keeps its loaded scale.
		effectSprite.Update ();
		rankUpEffectSprite.Update ();
		
		rankUpTextSprite.angle = tittleEffect.Update();
		float result = upIconEffect.Update ();
		
		updownIconSprite[1].scale = new Vector2(1.0f, result);
		result = downIconEffect.Update ();
		updownIconSprite[2].scale = new Vector2(1.0f, result);
		
		result = yellowEffect.Update ();
		// The width grows as the height shrinks. A result of 0.8 gives scale (1.0, 0.8), and a
		// result of 1.0 gives (0.8, 1.0).
		yellowSprite.scale = new Vector2(0.8f + (1.0f - result), result);
		result = redEffect.Update ();
		redSprite.scale = new Vector2(0.8f + (1.0f - result), result);
	}

	public void OnGUI () {
		if ( !enable ) {
			return;
		}

		GUI.enabled = enableGUI;

		// Drawn first so the effect lies beneath the background and everything after it.
		effectSprite.OnGUI (true);

		bgSprite.OnGUI (true);
		rankUpTextSprite.OnGUI (true);
		redSprite.OnGUI (true);
		yellowSprite.OnGUI (true);

		DrawRankBg(RankType.WORD, SystemTextInfo.FindSysTextSpec(136).description);
		// The row content is placed 4 px right and 36 px below the top of its background, under
		// the header text.
		DrawRank (rankBgSprite[0].pos.x + 4, rankBgSprite[0].pos.y + 36, RankType.WORD);

		DrawRankBg(RankType.LEAGUE, SystemTextInfo.FindSysTextSpec(137).description);
		DrawRank (rankBgSprite[1].pos.x + 4, rankBgSprite[1].pos.y + 36, RankType.LEAGUE);
		
		DrawRankBg(RankType.FRIENDS, SystemTextInfo.FindSysTextSpec(138).description);
		DrawRank (rankBgSprite[2].pos.x + 4, rankBgSprite[2].pos.y + 36, RankType.FRIENDS);

		// The Escape key check lets the back key close the dialog just like tapping OK.
		if (GUI.Button(new Rect(167, 533, 146, 72), string.Empty, okBtnStyle) || Main.I.CheckEscKeyUp()
		    ) {
			GoNext();
			AudioMgr.PlaySound("btn-click", false);
		}
		// The label is drawn after the button over the same rect so the text sits on top of the
		// button.
		Util.BoldOutlineLabel(new Rect(167, 533, 146, 72), "OK", new Color32(45, 124, 16, 255), btnTextStyle, true);

		DrawShare ();
	}

	
	
	/// <summary>
	/// Draws a row's background, title, arrow and the size of the change. For example, a delta of 5
	/// shows an up arrow and "5", and -1200 shows a down arrow and "1,200". A delta of zero shows
	/// the neutral icon and no number.
	/// </summary>
	void DrawRankBg (RankType rankType, string RankName) {
		int bgSpriteIndex = (int)rankType;
		int changeRankScore = changeRank[(int)rankType];

		float posX = rankBgSprite[bgSpriteIndex].pos.x;
		float posY = rankBgSprite[bgSpriteIndex].pos.y;
		rankBgSprite[bgSpriteIndex].OnGUI (true);
		Util.OutlineLabel (new Rect(posX + 20, posY, 140, 36), RankName + " ＞", new Color32(80, 80, 80, 255), baseTextStyle, true);
		DrawUpDownIcon(posX + 160, posY + 8, changeRankScore);

		if (changeRankScore != 0) {
			Util.OutlineLabel (new Rect(posX + 195, posY, 180, 36), Mathf.Abs(changeRankScore).ToString("#,##0"), new Color32(80, 80, 80, 255), baseTextStyle, true);
		}
	}
	
	/// <summary>
	/// The up arrow is bottom-aligned, so its y moves down by its full height and it stretches
	/// upward from that base. The down arrow is top-aligned and stretches downward. Both shift
	/// right by half their width because their alignment is horizontally centred.
	/// </summary>
	void DrawUpDownIcon (float x, float y, int change_rank) {
		uint spriteIndex = 0;
		if (change_rank > 0) {
			spriteIndex = 1;
			x += updownIconSprite[spriteIndex].width / 2;
			y += updownIconSprite[spriteIndex].height;
		}
		else if (change_rank < 0) {
			spriteIndex = 2;
			x += updownIconSprite[spriteIndex].drawRect.width / 2;
		}
		updownIconSprite[spriteIndex].Move (x, y);
		updownIconSprite[spriteIndex].OnGUI (true);
	}

	
	/// <summary>
	/// Every row shows the same user's avatar, flag, level, name and score; only the rank, the
	/// background and the burst effect differ by category.
	/// </summary>
	void DrawRank (float x, float y, RankType rankType) {
		
		uint rank = 1;
		if ( rankType == RankType.WORD ) {
			rank = Main.I.user.total_rank_;
		} else if ( rankType == RankType.LEAGUE ) {
			rank = Main.I.user.week_rank_;
		} else if ( rankType == RankType.FRIENDS ) {
			rank = Main.I.user.friend_rank_;
		}
		
		int prefabIndex = 0;
		// A rank of 0 falls through to index 0, like ranks above 3.
		if ( rank == 1 ) {
			prefabIndex = 2;
		} else if ( rank == 2 || rank == 3 ) {
			prefabIndex = 1;
		}
		listBGSprite[prefabIndex].Move (x, y);
		listBGSprite[prefabIndex].OnGUI (true);
		
		DrawRankNumber (x, y, rank);
		
		avatarSprite.SetImgIndex(Main.I.user.avatar_[0]);
		avatarSprite.Move (x + 62, y + 2);
		avatarSprite.OnGUI (true);
		
		flagSprite.SetImgIndex (flagIndex);
		flagSprite.Move (x + 124, y + 10);
		flagSprite.OnGUI (true);
		
		Util.BoldOutlineLabel(new Rect(x + 167, y + 7, 30, 20), "LV." + Main.I.user.GetLevel().ToString(), new Color32(57, 39, 1, 255), levelTextStyle, true);
		Util.BoldOutlineLabel(new Rect(x + 205, y + 6, 124, 20), Main.I.user.GetName(), new Color32(50, 50, 50, 255), nameTextStyle, true);
		
		scoreBGSprite.Move (x + 168, y + 27);
		scoreBGSprite.OnGUI (true);
		// The score is right-aligned inside the score background, inset 10 px on each side.
		Util.BoldOutlineLabel(new Rect(scoreBGSprite.pos.x + 10, scoreBGSprite.pos.y, scoreBGSprite.width - 20, scoreBGSprite.height), score.ToString("#,##0"), new Color32(17, 54, 62, 255), scoreTextStyle, true);

		// The same effect sprite is moved and drawn once for each improved row, so one animation
		// is shown in several places in a single frame.
		if (changeRank[(int)rankType] > 0) {
			rankUpEffectSprite.Move (x + 315, y - 20);
			rankUpEffectSprite.OnGUI (true);
		}
	}
	
	/// <summary>
	/// Ranks above 3 use plate image 0 with the number printed over it; ranks 0 to 3 use the image
	/// at that index and draw no text.
	/// </summary>
	void DrawRankNumber (float x, float y, uint rankNumber) {
		if ( rankNumber > 3 ) {
			rankIconSprite.SetImgIndex(0);
			rankIconSprite.Move (x, y);
			rankIconSprite.OnGUI (true);
			
			// The font shrinks as the number widens to fit the 48 px box. For example, 532 uses
			// size 22, 4,532 uses 16 and 45,320 uses 12. The size is written into the shared style
			// and stays set until the next call.
			if (rankNumber <= 1000) {
				rankTextStyle.fontSize = 22;
			} else if (rankNumber <= 10000) {
				rankTextStyle.fontSize = 16;
			} else {
				rankTextStyle.fontSize = 12;
			}
			Util.BoldOutlineLabel(new Rect(x + 3, y + 6, 48, 48), rankNumber.ToString("#,##0"), new Color32(31, 52, 57, 255), rankTextStyle, true);
			
		} else {
			rankIconSprite.SetImgIndex(rankNumber);
			rankIconSprite.Move (x, y);
			rankIconSprite.OnGUI (true);
		}
	}

	void DrawShare () {
		Rect rect = new Rect(360, 660, 110, 50);

		// With a banner showing, Android raises the buttons to y 610. iPhone skips the share
		// buttons entirely, and other platforms keep y 660.
		if (Main.I.guiAdvertising.IsShowBannerAd()) {
			if (Application.platform == RuntimePlatform.Android) {
				rect.y = 610;
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				return;
			}
		} else {
			rect.y = 660;
		}

		// The button rects below are relative to this group, so the two 50 px buttons sit side by
		// side with a 10 px gap.
		GUI.BeginGroup (rect);
		if (GUI.Button(new Rect(0, 0, 50, 50), string.Empty, facebookBtnStyle)) {
			// If the user is not logged in, the tap only starts login, and a later tap is needed
			// to share. The share text replaces "00" with the world rank.
			if ( FacebookManager.I.isLogin ) {
				string url = string.Empty;
				url = "https://play.google.com/store/apps/details?id=com.example.larvalink";
				
				FacebookManager.I.Shared ("Larva Link",
				                          SystemTextInfo.FindSysTextSpec(70).description.Replace("00", Main.I.user.total_rank_.ToString()),
				                          " ",
				                          url,
				                          "http://images.example/larvalink/icon-120.png");

			} else {
				FacebookManager.I.Login();
			}
			AudioMgr.PlaySound("btn-click", false);
		}
		if (GUI.Button(new Rect(60, 0, 50, 50), string.Empty, kakaoBtnStyle)) {
			// The screenshot is written under a fixed name, and the share call receives its full
			// path under persistentDataPath.
			string capName = "LarvaLink.png";
			Main.CaptureScreenshot(capName);
			Main.KakaoStory_Shared(Application.persistentDataPath + "/" + capName);
			AudioMgr.PlaySound("btn-click", false);
		}
		GUI.EndGroup ();
	}

	/// <summary>
	/// Closes the dialog by moving the game-result flow on to its next main state.
	/// </summary>
	void GoNext () {
		Main.I.gameResult.GoNextMainState();
	}

	//같으면 승급않함 다르면 승급 표시
	public void SetRankUp (int _score, int oldWorldRank, int oldLeagueRank, int oldFriendsRank) {
		int newWorldRank = (int)Main.I.user.total_rank_;
		int newLeagueRank = (int)Main.I.user.week_rank_;
		int newFriendsRank = (int)Main.I.user.friend_rank_;

		// The dialog is enabled if at least one category's rank number decreased; equal or worse
		// ranks in all three disable it.
		enable_ = ( newWorldRank < oldWorldRank || newLeagueRank < oldLeagueRank || newFriendsRank < oldFriendsRank ) ? true : false;

		if ( enable ) {
			score = _score;
			flagIndex = Util.GetFlagIndex(Main.I.user.countryCode_);
			
			changeRank[0] = oldWorldRank - newWorldRank;
			changeRank[1] = oldLeagueRank - newLeagueRank;
			changeRank[2] = oldFriendsRank - newFriendsRank;
		}
	}
}
