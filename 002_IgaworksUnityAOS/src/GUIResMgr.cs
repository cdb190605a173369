/*
 * Keeps one static, string-keyed table of Unity textures loaded from Resources and builds
 * GUISprite objects from it. Init and LoadAllRes fill the table by calling LoadTex for fixed
 * key/path pairs. Each stops at the first texture that cannot be loaded and returns false, and
 * whatever was stored before that point stays in the table. FindTexture and FindTexture2D read the
 * table, and ReleaseRes drops single entries. LoadSprite maps a sprite name to a texture key plus
 * fixed constructor, index and animation arguments. LoadSprite only looks textures up and never
 * loads them, so it returns sprites with a null texture unless the matching loader ran first.
 */
using System.Collections.Generic;
using System;
using UnityEngine;


// GUIResMgr
public static class GUIResMgr
{
    static Dictionary<string, int> linkNumbers = null;

	
	// stores the loaded textures
	static Dictionary<string, Texture> textures_ = new Dictionary<string, Texture>();
			
	
	// 컨트롤에서 쓰이는 리소스는 변경될일이 없으므로, 미리 로드해놓는다.
	public static bool Init()
	{
		// Each call is checked at once, so the first missing resource ends Init with false and the
		// loads after it are not attempted; textures added before it stay in textures_. Calling
		// Init again after a failure re-adds the earlier keys, which LoadTex logs as an
		// ArgumentException but still counts as success, so the second run gets past them.
		if (LoadTex("bg_white-box", "Textures/bg/bg_white-box") == false)
		{
			return false;
		}		
		
		if (LoadTex("bg_check-box", "Textures/bg/bg_check-box") == false)
		{
			return false;
		}
		if (LoadTex("bg_check-box2", "Textures/bg/bg_check-box2") == false)
		{
			return false;
		}
		if (LoadTex("bg_wait_type1", "Textures/bg/bg_wait_type1") == false)
		{
			return false;
		}
		if (LoadTex("bg_wait_type2", "Textures/bg/bg_wait_type2") == false)
		{
			return false;
		}
		if (LoadTex("bg_tip", "Textures/bg/bg_tip") == false)
		{
			return false;
		}
		if (LoadTex("bg_notice", "Textures/bg/bg_notice") == false)
		{
			return false;
		}
		
		// Buttons come as a normal key and a _pused key, loaded back to back. LoadSprite has no
		// case for any btn_ key, so within this class they are reachable only through FindTexture
		// or FindTexture2D.
		if (LoadTex("btn_back", "Textures/btn/btn_back") == false) 
		{
			return false;
		}		
		if (LoadTex("btn_back_pused", "Textures/btn/btn_back_pused") == false) 
		{
			return false;
		}		
		
		if (LoadTex("btn_close", "Textures/btn/btn_close") == false) 
		{
			return false;
		}		
		if (LoadTex("btn_close_pused", "Textures/btn/btn_close_pused") == false) 
		{
			return false;
		}
		if (LoadTex("btn_108-green", "Textures/btn/btn_108-green") == false) 
		{
			return false;
		}		
		if (LoadTex("btn_108-green_pused", "Textures/btn/btn_108-green_pused") == false) 
		{
			return false;
		}

		// wait lives under Textures/effect but is loaded with the control set, so
		// LoadSprite("wait") finds its texture after Init alone, before LoadAllRes has run.
		if (LoadTex("wait", "Textures/effect/wait") == false)
		{
			return false;
		}		
		
		if (LoadTex("icon_check", "Textures/icon/icon_check") == false)
		{
			return false;
		}		
		if (LoadTex("icon_check2", "Textures/icon/icon_check2") == false)
		{
			return false;
		}		
		// icon_candy and icon_coin both read Textures/icon/icon_candy-coin, which gives two
		// independent keys for one resource path; releasing one key leaves the other entry in
		// place.
		if (LoadTex("icon_candy", "Textures/icon/icon_candy-coin") == false)
		{
			return false;
		}		
		if (LoadTex("icon_coin", "Textures/icon/icon_candy-coin") == false)
		{
			return false;
		}		
		
		// img_tittle and img_notice_top02 are the only img_ textures Init loads.
		if (LoadTex("img_tittle", "Textures/img/img_tittle") == false)
		{
			return false;
		}		
		if (LoadTex("img_notice_top02", "Textures/img/img_notice_top02") == false)
		{
			return false;
		}
		
		// Reached only when every LoadTex call above returned true, including calls whose key was
		// already present.
		return true;
	}
	

	/// <summary>
	/// Loads the screen, popup, text, icon, effect and in-game textures with the same fail-fast
	/// pattern as Init: it returns false at the first resource that Resources.Load cannot supply as
	/// a Texture, and true otherwise. It does not call Init, and nothing here records whether it
	/// already ran. Running it twice makes every LoadTex call hit a duplicate key, which is logged
	/// but not treated as failure, so the second run returns true without replacing any stored
	/// texture.
	/// </summary>
	public static bool LoadAllRes()
	{
		// The text_ textures without a language marker sit directly under Textures/text. In
		// LoadSprite, text_ready and text_start share one case, and text_ok and text_ok-all share
		// another.
		if (LoadTex("text_ready", "Textures/text/text_ready") == false)
		{
			return false;
		}		
		if (LoadTex("text_start", "Textures/text/text_start") == false)
		{
			return false;
		}		
		if (LoadTex("text_ok", "Textures/text/text_ok") == false)
		{
			return false;
		}		
		if (LoadTex("text_ok-all", "Textures/text/text_ok-all") == false)
		{
			return false;
		}
		if (LoadTex("text_level-up", "Textures/text/text_level-up") == false) 
		{
			return false;
		}
		if (LoadTex("text_rank-up", "Textures/text/text_rank-up") == false) 
		{
			return false;
		}
		// Language variants are separate keys, with (kr) or (us) inside the key and a kr or us
		// subfolder in the path. Nothing here picks a language: both variants are loaded, and the
		// caller chooses which key to pass to FindTexture or LoadSprite.
		if (LoadTex("text_(kr)league-up", "Textures/text/kr/text_(kr)league-up") == false) 
		{
			return false;
		}
		if (LoadTex("text_(us)league-up", "Textures/text/us/text_(us)league-up") == false) 
		{
			return false;
		}
		if (LoadTex("text_(kr)score", "Textures/text/kr/text_(kr)score") == false) 
		{
			return false;
		}
		if (LoadTex("text_(us)score", "Textures/text/us/text_(us)score") == false) 
		{
			return false;
		}
		if (LoadTex("tittle_(kr)lucky-spin", "Textures/text/kr/tittle_(kr)lucky-spin") == false) 
		{
			return false;
		}
		if (LoadTex("tittle_(us)lucky-spin", "Textures/text/us/tittle_(us)lucky-spin") == false) 
		{
			return false;
		}
		
		if (LoadTex("tittle_main(kr)", "Textures/text/kr/tittle_main(kr)") == false) 
		{
			return false;
		}
		if (LoadTex("tittle_main(us)", "Textures/text/us/tittle_main(us)") == false) 
		{
			return false;
		}
		if (LoadTex("tittle_pop(kr)", "Textures/text/kr/tittle_pop(kr)") == false) 
		{
			return false;
		}
		if (LoadTex("tittle_pop(us)", "Textures/text/us/tittle_pop(us)") == false) 
		{
			return false;
		}
		// The two accept titles and the coupon title exist only as (kr) keys; this class has no
		// (us) counterpart for them.
		if (LoadTex("tittle_(kr)accept1", "Textures/text/kr/tittle_(kr)accept1") == false) 
		{
			return false;
		}
		if (LoadTex("tittle_(kr)accept2", "Textures/text/kr/tittle_(kr)accept2") == false) 
		{
			return false;
		}
		if (LoadTex("tittle_pop(kr)_coupon", "Textures/text/kr/tittle_pop(kr)_coupon") == false) 
		{
			return false;
		}
		
		if (LoadTex("bg_set_check-box1", "Textures/bg/bg_set_check-box1") == false)
		{
			return false;
		}
		
		if (LoadTex("bg_set_check-box2", "Textures/bg/bg_set_check-box2") == false)
		{
			return false;
		}

		// Background panels follow. Their LoadSprite cases call FindTexture(spriteName), so each
		// case label must equal the key spelled here exactly.
		if (LoadTex("bg_top", "Textures/bg/bg_top") == false) 
		{
			return false;
		}	
		if (LoadTex("bg_main", "Textures/bg/bg_main") == false) 
		{
			return false;
		}	
		if (LoadTex("bg_ranking_league", "Textures/bg/bg_ranking_league") == false) 
		{
			return false;
		}	
		if (LoadTex("bg_main_text", "Textures/bg/bg_main_text") == false) 
		{
			return false;
		}	
		if (LoadTex("bg_info1", "Textures/bg/bg_info1") == false) 
		{
			return false;
		}	
		if (LoadTex("bg_info2", "Textures/bg/bg_info2") == false) 
		{
			return false;
		}	
		if (LoadTex("bg_info3", "Textures/bg/bg_info3") == false) 
		{
			return false;
		}	
		if (LoadTex("bg_info4", "Textures/bg/bg_info4") == false) 
		{
			return false;
		}	
		if (LoadTex("bg_info_score", "Textures/bg/bg_info_score") == false) 
		{
			return false;
		}	
		if (LoadTex("bg_pop0", "Textures/bg/bg_pop0") == false) 
		{
			return false;
		}	
		if (LoadTex("bg_pop1", "Textures/bg/bg_pop1") == false) 
		{
			return false;
		}	
		if (LoadTex("bg_pop2", "Textures/bg/bg_pop2") == false) 
		{
			return false;
		}	
		if (LoadTex("bg_pop3", "Textures/bg/bg_pop3") == false) 
		{
			return false;
		}	
		if (LoadTex("bg_pop4", "Textures/bg/bg_pop4") == false) 
		{
			return false;
		}	
		if (LoadTex("bg_pop5", "Textures/bg/bg_pop5") == false) 
		{
			return false;
		}	
		if (LoadTex("bg_pop2_text", "Textures/bg/bg_pop2_text") == false) 
		{
			return false;
		}	
		if (LoadTex("bg_profile_name", "Textures/bg/bg_profile_name") == false) 
		{
			return false;
		}	
		if (LoadTex("bg_record", "Textures/bg/bg_record") == false) 
		{
			return false;
		}	
		if (LoadTex("bg_setting_lenguage", "Textures/bg/bg_setting_lenguage") == false) 
		{
			return false;
		}	
		if (LoadTex("bg_pop1_name", "Textures/bg/bg_pop1_name") == false) 
		{
			return false;
		}
		if (LoadTex("bg_pop1_m", "Textures/bg/bg_pop1_m") == false) 
		{
			return false;
		}		
		if (LoadTex("bg_pop1_s", "Textures/bg/bg_pop1_s") == false) 
		{
			return false;
		}		
		if (LoadTex("bg_characteristic", "Textures/bg/bg_characteristic") == false) 
		{
			return false;
		}	
		if (LoadTex("bg_tap", "Textures/bg/bg_tap") == false) 
		{
			return false;
		}
		if (LoadTex("bg_avatar-box1", "Textures/bg/bg_avatar-box1") == false)
		{
			return false;
		}
		if (LoadTex("bg_avatar-box2", "Textures/bg/bg_avatar-box2") == false)
		{
			return false;
		}
		if (LoadTex("bg_avatar-box3", "Textures/bg/bg_avatar-box3") == false)
		{
			return false;
		}
		if (LoadTex("bg_avatar-inven", "Textures/bg/bg_avatar-inven") == false)
		{
			return false;
		}
		if (LoadTex("bg_avatar-info1", "Textures/bg/bg_avatar-info1") == false)
		{
			return false;
		}
		if (LoadTex("bg_avatar-info2", "Textures/bg/bg_avatar-info2") == false)
		{
			return false;
		}
		if (LoadTex("bg_avatar-info3", "Textures/bg/bg_avatar-info3") == false)
		{
			return false;
		}
		if (LoadTex("bg_version", "Textures/bg/bg_version") == false)
		{
			return false;
		}
		if (LoadTex("bg_version2", "Textures/bg/bg_version2") == false)
		{
			return false;
		}
		if (LoadTex("bg_tip-page", "Textures/bg/bg_tip-page") == false)
		{
			return false;
		}
		if (LoadTex("bg_upgrade-info", "Textures/bg/bg_upgrade-info") == false)
		{
			return false;
		}
		if (LoadTex("bg_item-info", "Textures/bg/bg_item-info") == false)
		{
			return false;
		}
		if (LoadTex("bg_score", "Textures/bg/bg_score") == false)
		{
			return false;
		}
		if (LoadTex("bg_level-up2", "Textures/bg/bg_level-up2") == false)
		{
			return false;
		}
		if (LoadTex("bg_rank-up1", "Textures/bg/bg_rank-up1") == false)
		{
			return false;
		}
		if (LoadTex("bg_rank-up2", "Textures/bg/bg_rank-up2") == false)
		{
			return false;
		}
		if (LoadTex("bg_rank-up3", "Textures/bg/bg_rank-up3") == false)
		{
			return false;
		}
		
		// The key bg_roulette-normal is read from a file named bg_roulette-nomal. The key, not the
		// path, is what LoadSprite and FindTexture match, so changing the key string alone breaks
		// lookups, and changing the path string alone breaks the load.
		if (LoadTex("bg_roulette", "Textures/bg/bg_roulette") == false) 
		{
			return false;
		}	
		
		if (LoadTex("bg_roulette-normal", "Textures/bg/bg_roulette-nomal") == false) 
		{
			return false;
		}	
		if (LoadTex("bg_roulette-event", "Textures/bg/bg_roulette-event") == false) 
		{
			return false;
		}
       
		if (LoadTex("bg_event_gauge", "Textures/bg/bg_event_gauge") == false) 
		{
			return false;
		}
		
		if (LoadTex("bg_roulette-num", "Textures/bg/bg_roulette-num") == false) 
		{
			return false;
		}	
		
	
		// The pressed variant of btn_reset is keyed btn_reset_pushed, unlike the _pused suffix on
		// every other pair, so any code that builds a pressed key by appending a suffix has to
		// treat it apart.
		if (LoadTex("btn_ok", "Textures/btn/btn_ok") == false) 
		{
			return false;
		}		
		if (LoadTex("btn_ok_pused", "Textures/btn/btn_ok_pused") == false) 
		{
			return false;
		}	       
		
		if (LoadTex("btn_reset", "Textures/btn/btn_reset") == false) 
		{
			return false;
		}		
		if (LoadTex("btn_reset_pushed", "Textures/btn/btn_reset_pushed") == false) 
		{
			return false;
		}	
		if (LoadTex("btn_plus", "Textures/btn/btn_plus") == false) 
		{
			return false;
		}		
		if (LoadTex("btn_plus_pused", "Textures/btn/btn_plus_pused") == false) 
		{
			return false;
		}
		if (LoadTex("btn_view", "Textures/btn/btn_view") == false) 
		{
			return false;
		}		
		if (LoadTex("btn_view_pused", "Textures/btn/btn_view_pused") == false) 
		{
			return false;
		}
		// btn_top100 and its pressed key are read from files prefixed btn_380-, so the key is
		// shorter than the file name.
		if (LoadTex("btn_top100", "Textures/btn/btn_380-top100") == false) 
		{
			return false;
		}		
		if (LoadTex("btn_top100_pused", "Textures/btn/btn_380-top100_pused") == false) 
		{
			return false;
		}
		if (LoadTex("btn_ready", "Textures/btn/btn_ready") == false) 
		{
			return false;
		}		
		if (LoadTex("btn_ready_pused", "Textures/btn/btn_ready_pused") == false) 
		{
			return false;
		}
		if (LoadTex("btn_icon_avatar", "Textures/btn/btn_icon_avatar") == false)
		{
			return false;
		}		
		if (LoadTex("btn_icon_avatar_pused", "Textures/btn/btn_icon_avatar_pused") == false)
		{
			return false;
		}		
		if (LoadTex("btn_icon_profile", "Textures/btn/btn_icon_profile") == false)
		{
			return false;
		}		
		if (LoadTex("btn_icon_profile_pused", "Textures/btn/btn_icon_profile_pused") == false)
		{
			return false;
		}		
		if (LoadTex("btn_icon_message", "Textures/btn/btn_icon_message") == false)
		{
			return false;
		}		
		if (LoadTex("btn_icon_message_pused", "Textures/btn/btn_icon_message_pused") == false)
		{
			return false;
		}		
		if (LoadTex("btn_icon_friend", "Textures/btn/btn_icon_friend") == false)
		{
			return false;
		}		
		if (LoadTex("btn_icon_friend_pused", "Textures/btn/btn_icon_friend_pused") == false)
		{
			return false;
		}		
		if (LoadTex("btn_icon_settings", "Textures/btn/btn_icon_settings") == false)
		{
			return false;
		}		
		if (LoadTex("btn_icon_settings_pused", "Textures/btn/btn_icon_settings_pused") == false)
		{
			return false;
		}		
		if (LoadTex("btn_icon_achievement", "Textures/btn/btn_icon_achievement") == false)
		{
			return false;
		}		
		if (LoadTex("btn_icon_achievement_pused", "Textures/btn/btn_icon_achievement_pused") == false)
		{
			return false;
		}		
		if (LoadTex("btn_refresh", "Textures/btn/btn_refresh") == false)
		{
			return false;
		}		
		if (LoadTex("btn_refresh_pused", "Textures/btn/btn_refresh_pused") == false)
		{
			return false;
		}		
		if (LoadTex("btn_174-green", "Textures/btn/btn_174-green") == false) 
		{
			return false;
		}		
		if (LoadTex("btn_174-green_pused", "Textures/btn/btn_174-green_pused") == false) 
		{
			return false;
		}
		
		if (LoadTex("btn_146-green", "Textures/btn/btn_146-green") == false)
		{
			return false;
		}		
		if (LoadTex("btn_146-green_pused", "Textures/btn/btn_146-green_pused") == false)
		{
			return false;
		}	
		if (LoadTex("btn_146-yellow", "Textures/btn/btn_146-yellow") == false)
		{
			return false;
		}		
		if (LoadTex("btn_146-yellow_pused", "Textures/btn/btn_146-yellow_pused") == false)
		{
			return false;
		}	
		if (LoadTex("btn_146-blue", "Textures/btn/btn_146-blue") == false)
		{
			return false;
		}		
		if (LoadTex("btn_146-blue_pused", "Textures/btn/btn_146-blue_pused") == false)
		{
			return false;
		}	
		if (LoadTex("btn_146-google", "Textures/btn/btn_146-google") == false) 
		{
			return false;
		}		
		if (LoadTex("btn_146-google_pused", "Textures/btn/btn_146-google_pused") == false) 
		{
			return false;
		}
		if (LoadTex("btn_146-facebook", "Textures/btn/btn_146-facebook") == false) 
		{
			return false;
		}		
		if (LoadTex("btn_146-facebook_pused", "Textures/btn/btn_146-facebook_pused") == false) 
		{
			return false;
		}
		if (LoadTex("btn_130-yellow", "Textures/btn/btn_130-yellow") == false) 
		{
			return false;
		}		
		if (LoadTex("btn_130-yellow_pused", "Textures/btn/btn_130-yellow_pused") == false) 
		{
			return false;
		}
		if (LoadTex("btn_128-gray", "Textures/btn/btn_128-gray") == false) 
		{
			return false;
		}		
		if (LoadTex("btn_128-gray_pused", "Textures/btn/btn_128-gray_pused") == false) 
		{
			return false;
		}
		// btn_108-yellow has three numbered normal keys and one unnumbered _pused key, so the
		// one-to-one normal/pressed pairing does not hold here.
		if (LoadTex("btn_108-yellow1", "Textures/btn/btn_108-yellow1") == false) 
		{
			return false;
		}		
		if (LoadTex("btn_108-yellow2", "Textures/btn/btn_108-yellow2") == false) 
		{
			return false;
		}		
		if (LoadTex("btn_108-yellow3", "Textures/btn/btn_108-yellow3") == false) 
		{
			return false;
		}		
		if (LoadTex("btn_108-yellow_pused", "Textures/btn/btn_108-yellow_pused") == false) 
		{
			return false;
		}
		if (LoadTex("btn_facebook", "Textures/btn/btn_facebook") == false) 
		{
			return false;
		}		
		if (LoadTex("btn_facebook_pused", "Textures/btn/btn_facebook_pused") == false) 
		{
			return false;
		}
		if (LoadTex("btn_kakao", "Textures/btn/btn_kakao") == false) 
		{
			return false;
		}		
		if (LoadTex("btn_kakao_pused", "Textures/btn/btn_kakao_pused") == false) 
		{
			return false;
		}
		if (LoadTex("btn_best", "Textures/btn/btn_best") == false) 
		{
			return false;
		}		
		if (LoadTex("btn_best_pused", "Textures/btn/btn_best_pused") == false) 
		{
			return false;
		}
		if (LoadTex("btn_achievement", "Textures/btn/btn_achievement") == false) 
		{
			return false;
		}		
		if (LoadTex("btn_achievement_pused", "Textures/btn/btn_achievement_pused") == false) 
		{
			return false;
		}
		if (LoadTex("btn_prev", "Textures/btn/btn_prev") == false) 
		{
			return false;
		}		
		if (LoadTex("btn_prev_pused", "Textures/btn/btn_prev_pused") == false) 
		{
			return false;
		}
				
		if (LoadTex("btn_next", "Textures/btn/btn_next") == false) 
		{
			return false;
		}		
		if (LoadTex("btn_next_pused", "Textures/btn/btn_next_pused") == false) 
		{
			return false;
		}	
		if (LoadTex("btn_play", "Textures/btn/btn_play") == false) 
		{
			return false;
		}		
		if (LoadTex("btn_play_pused", "Textures/btn/btn_play_pused") == false) 
		{
			return false;
		}
		if (LoadTex("btn_play2", "Textures/btn/btn_play2") == false) 
		{
			return false;
		}		
		if (LoadTex("btn_play2_pused", "Textures/btn/btn_play2_pused") == false) 
		{
			return false;
		}
		if (LoadTex("btn_ingame_pause", "Textures/btn/btn_ingame_pause") == false) 
		{
			return false;
		}		
		if (LoadTex("btn_ingame_pause_pused", "Textures/btn/btn_ingame_pause_pused") == false) 
		{
			return false;
		}
		if (LoadTex("btn_today-no1", "Textures/btn/btn_today-no1") == false) 
		{
			return false;
		}		
		if (LoadTex("btn_today-no1_pused", "Textures/btn/btn_today-no1_pused") == false) 
		{
			return false;
		}
		// Upgrade boxes 1 to 7 each load an _off and an _on key; box 8 is a single key with
		// neither suffix.
		if (LoadTex("btn_upgrade-box1_off", "Textures/btn/btn_upgrade-box1_off") == false)
		{
			return false;
		}		
		if (LoadTex("btn_upgrade-box1_on", "Textures/btn/btn_upgrade-box1_on") == false)
		{
			return false;
		}		
		if (LoadTex("btn_upgrade-box2_off", "Textures/btn/btn_upgrade-box2_off") == false)
		{
			return false;
		}		
		if (LoadTex("btn_upgrade-box2_on", "Textures/btn/btn_upgrade-box2_on") == false)
		{
			return false;
		}		
		if (LoadTex("btn_upgrade-box3_off", "Textures/btn/btn_upgrade-box3_off") == false)
		{
			return false;
		}		

		if (LoadTex("btn_upgrade-box3_on", "Textures/btn/btn_upgrade-box3_on") == false)
		{
			return false;
		}		
		if (LoadTex("btn_upgrade-box4_off", "Textures/btn/btn_upgrade-box4_off") == false)
		{
			return false;
		}		
		if (LoadTex("btn_upgrade-box4_on", "Textures/btn/btn_upgrade-box4_on") == false)
		{
			return false;
		}		
		if (LoadTex("btn_upgrade-box5_off", "Textures/btn/btn_upgrade-box5_off") == false)
		{
			return false;
		}		
		if (LoadTex("btn_upgrade-box5_on", "Textures/btn/btn_upgrade-box5_on") == false)
		{
			return false;
		}		
		if (LoadTex("btn_upgrade-box6_off", "Textures/btn/btn_upgrade-box6_off") == false)
		{
			return false;
		}		
		if (LoadTex("btn_upgrade-box6_on", "Textures/btn/btn_upgrade-box6_on") == false)
		{
			return false;
		}		
		if (LoadTex("btn_upgrade-box7_off", "Textures/btn/btn_upgrade-box7_off") == false)
		{
			return false;
		}		
		if (LoadTex("btn_upgrade-box7_on", "Textures/btn/btn_upgrade-box7_on") == false)
		{
			return false;
		}		
		if (LoadTex("btn_upgrade-box8", "Textures/btn/btn_upgrade-box8") == false)
		{
			return false;
		}		

		// Tab textures use tap_ keys under Textures/btn with _off and _on states. Like the
		// buttons, they have no LoadSprite case.
		if (LoadTex("tap_world_off", "Textures/btn/tap_world_off") == false)
		{
			return false;
		}		
		if (LoadTex("tap_world_on", "Textures/btn/tap_world_on") == false)
		{
			return false;
		}	

		if (LoadTex("tap_league_off", "Textures/btn/tap_league_off") == false)
		{
			return false;
		}		
		if (LoadTex("tap_league_on", "Textures/btn/tap_league_on") == false)
		{
			return false;
		}	
		if (LoadTex("tap_friend_off", "Textures/btn/tap_friend_off") == false)
		{
			return false;
		}		
		if (LoadTex("tap_friend_on", "Textures/btn/tap_friend_on") == false)
		{
			return false;
		}	


		// The language-specific tabs sit one folder deeper, in Textures/btn/btn_text, and come in
		// (kr) and (us) pairs for upgrade, item and avata.
		if (LoadTex("tap_(kr)upgrade_off", "Textures/btn/btn_text/tap_(kr)upgrade_off") == false)
		{
			return false;
		}		
		if (LoadTex("tap_(kr)upgrade_on", "Textures/btn/btn_text/tap_(kr)upgrade_on") == false)
		{
			return false;
		}	
		
		if (LoadTex("tap_(us)upgrade_off", "Textures/btn/btn_text/tap_(us)upgrade_off") == false)
		{
			return false;
		}		
		if (LoadTex("tap_(us)upgrade_on", "Textures/btn/btn_text/tap_(us)upgrade_on") == false)
		{
			return false;
		}	
		
		if (LoadTex("tap_(kr)item_off", "Textures/btn/btn_text/tap_(kr)item_off") == false)
		{
			return false;
		}		
		if (LoadTex("tap_(kr)item_on", "Textures/btn/btn_text/tap_(kr)item_on") == false)
		{
			return false;
		}	
		
		if (LoadTex("tap_(us)item_off", "Textures/btn/btn_text/tap_(us)item_off") == false)
		{
			return false;
		}		
		if (LoadTex("tap_(us)item_on", "Textures/btn/btn_text/tap_(us)item_on") == false)
		{
			return false;
		}	
		
		
		if (LoadTex("tap_(kr)avata_off", "Textures/btn/btn_text/tap_(kr)avata_off") == false)
		{
			return false;
		}		
		if (LoadTex("tap_(kr)avata_on", "Textures/btn/btn_text/tap_(kr)avata_on") == false)
		{
			return false;
		}	
		
		if (LoadTex("tap_(us)avata_off", "Textures/btn/btn_text/tap_(us)avata_off") == false)
		{
			return false;
		}		
		if (LoadTex("tap_(us)avata_on", "Textures/btn/btn_text/tap_(us)avata_on") == false)
		{
			return false;
		}	


		// Each effect from fx_news through effect_roullette_result has a LoadSprite case that adds
		// one animation named with the case label plus -anim. The key spelled here, including
		// effect_roullette_result, must therefore stay equal to that case label.
		if (LoadTex("fx_news", "Textures/effect/fx_news") == false)
		{
			return false;
		}		
		if (LoadTex("fx_event", "Textures/effect/fx_event") == false)
		{
			return false;
		}		
		if (LoadTex("effect_rank-up", "Textures/effect/effect_rank-up") == false)
		{
			return false;
		}		
		if (LoadTex("effect_event-on", "Textures/effect/effect_event-on") == false)
		{
			return false;
		}		
		if (LoadTex("effect_score-normal", "Textures/effect/effect_score-normal") == false)
		{
			return false;
		}		
		if (LoadTex("effect_score-best", "Textures/effect/effect_score-best") == false)
		{
			return false;
		}		
		if (LoadTex("effect_up", "Textures/effect/effect_up") == false)
		{
			return false;
		}		
		if (LoadTex("effect_roulette_needle", "Textures/effect/effect_roulette_needle") == false)
		{
			return false;
		}		
		if (LoadTex("effect_roulette_character", "Textures/effect/effect_roulette_character") == false)
		{
			return false;
		}		
		if (LoadTex("effect_roullette_result", "Textures/effect/effect_roullette_result") == false)
		{
			return false;
		}		
		
		// effect_gem_cham is read from Textures/effect/gem, the same path that is loaded again
		// further down under the key gem. Of the two keys, only effect_gem_cham has a LoadSprite
		// case, and that case animates it.
		if (LoadTex("effect_gem_cham", "Textures/effect/gem") == false)
		{
			return false;
		}		

		
		// The sheets in the fx subfolder; fx_rank-up, fx_candy and fx_coin use keys equal to their
		// file names.
		if (LoadTex("fx_rank-up", "Textures/effect/fx/fx_rank-up") == false)
		{
			return false;
		}		
		if (LoadTex("fx_candy", "Textures/effect/fx/fx_candy") == false)
		{
			return false;
		}		
		if (LoadTex("fx_coin", "Textures/effect/fx/fx_coin") == false)
		{
			return false;
		}	
		// fx_menu_btn and fx_avatar_btn are read from fx_btn_icon_avatar and fx_btn_avatar-buy, so
		// callers use the short key while the file keeps its longer name.
		if (LoadTex("fx_menu_btn", "Textures/effect/fx/fx_btn_icon_avatar") == false)
		{
			return false;
		}		
		if (LoadTex("fx_avatar_btn", "Textures/effect/fx/fx_btn_avatar-buy") == false)
		{
			return false;
		}
		
		
		// icon_view is read from Textures/icon/view/icon-57, one folder deeper than the other
		// icons and under a file name unrelated to the key.
		if (LoadTex("icon_view", "Textures/icon/view/icon-57") == false)
		{
			return false;
		}		
		// icon_avatar, icon_item and icon_flag come from _all sheets. Their LoadSprite cases call
		// SetIndexSprite with (8, 3, 22), (4, 2, 6) and (12, 8, 92), while icon_flag_on, loaded
		// next, gets a plain sprite with no indexing.
		if (LoadTex("icon_avatar", "Textures/icon/icon_avatar_all") == false)
		{
			return false;
		}		
		if (LoadTex("icon_item", "Textures/icon/icon_item_all") == false)
		{
			return false;
		}		
		if (LoadTex("icon_roulette", "Textures/icon/icon_roulette") == false)
		{
			return false;
		}		
		if (LoadTex("icon_flag", "Textures/icon/icon_flag_all") == false)
		{
			return false;
		}		
		if (LoadTex("icon_flag_on", "Textures/icon/icon_flag_on") == false)
		{
			return false;
		}		
		if (LoadTex("icon_lv", "Textures/icon/icon_lv") == false)
		{
			return false;
		}		
		if (LoadTex("icon_rank", "Textures/icon/icon_rank") == false)
		{
			return false;
		}		
		if (LoadTex("icon_record", "Textures/icon/icon_record") == false)
		{
			return false;
		}		
		if (LoadTex("icon_set", "Textures/icon/icon_set") == false)
		{
			return false;
		}		
		if (LoadTex("icon_flag_language", "Textures/icon/icon_flag_language") == false)
		{
			return false;
		}		
		if (LoadTex("icon_language_on", "Textures/icon/icon_language_on") == false)
		{
			return false;
		}		
		if (LoadTex("icon_message_notifications", "Textures/icon/icon_message_notifications") == false)
		{
			return false;
		}		
		if (LoadTex("icon_tip-page", "Textures/icon/icon_tip-page") == false)
		{
			return false;
		}		
		if (LoadTex("icon_up-down", "Textures/icon/icon_up-down") == false)
		{
			return false;
		}	
		if (LoadTex("icon_band", "Textures/icon/icon_band") == false) 
		{
			return false;
		}	
		if (LoadTex("icon_btn_you-tube", "Textures/icon/icon_btn_you-tube") == false) 
		{
			return false;
		}		
		if (LoadTex("icon_btn_avatar", "Textures/icon/icon_btn_avatar") == false) 
		{
			return false;
		}		
		
		if (LoadTex("icon_btn_event", "Textures/icon/icon_btn_event") == false) 
		{
			return false;
		}		
		if (LoadTex("icon_btn_today-1", "Textures/icon/icon_btn_today-1") == false) 
		{
			return false;
		}		
		if (LoadTex("icon_btn_today-2", "Textures/icon/icon_btn_today-2") == false) 
		{
			return false;
		}		
		if (LoadTex("icon_btn_turn", "Textures/icon/icon_btn_turn") == false) 
		{
			return false;
		}		
		
		// img_main_02 shares a LoadSprite case with img_tittle from Init; img_score-exp1 to 3
		// share another case.
		if (LoadTex("img_main_02", "Textures/img/img_main_02") == false)
		{
			return false;
		}		
		if (LoadTex("img_bar-exp", "Textures/img/img_bar-exp") == false)
		{
			return false;
		}		
		if (LoadTex("img_score-exp1", "Textures/img/img_score-exp1") == false)
		{
			return false;
		}		
		if (LoadTex("img_score-exp2", "Textures/img/img_score-exp2") == false)
		{
			return false;
		}		
		if (LoadTex("img_score-exp3", "Textures/img/img_score-exp3") == false)
		{
			return false;
		}		
	
		if (LoadTex("img_line", "Textures/img/img_line") == false)
		{
			return false;
		}		
		if (LoadTex("img_event-banner", "Textures/img/img_event-banner") == false)
		{
			return false;
		}		
		
		
		// The seven tip images share a single LoadSprite case, so adding another tip needs both a
		// LoadTex call here and a new case label there.
		if (LoadTex("img_tip1", "Textures/img/img_tip1") == false) 
		{
			return false;
		}		
		
		if (LoadTex("img_tip2", "Textures/img/img_tip2") == false) 
		{
			return false;
		}		

		if (LoadTex("img_tip3", "Textures/img/img_tip3") == false) 
		{
			return false;
		}		

		if (LoadTex("img_tip4", "Textures/img/img_tip4") == false) 
		{
			return false;
		}		

		if (LoadTex("img_tip5", "Textures/img/img_tip5") == false) 
		{
			return false;
		}		

		if (LoadTex("img_tip6", "Textures/img/img_tip6") == false) 
		{
			return false;
		}		
		
		if (LoadTex("img_tip7", "Textures/img/img_tip7") == false) 
		{
			return false;
		}		
		if (LoadTex("img_check", "Textures/img/img_check") == false) 
		{
			return false;
		}		
		if (LoadTex("img_lv-max", "Textures/img/img_lv-max") == false) 
		{
			return false;
		}		
		if (LoadTex("img_free", "Textures/img/img_free") == false) 
		{
			return false;
		}		
		
		if (LoadTex("img_sale", "Textures/img/img_sale") == false) 
		{
			return false;
		}
		if (LoadTex("img_pop_pause", "Textures/img/img_pop_pause") == false) 
		{
			return false;
		}
		
		if (LoadTex("img_pop_last-fever", "Textures/img/img_pop_last-fever") == false) 
		{
			return false;
		}
		if (LoadTex("img_level-up", "Textures/img/img_level-up") == false) 
		{
			return false;
		}
		if (LoadTex("img_larva-yellow", "Textures/img/img_larva-yellow") == false) 
		{
			return false;
		}
		if (LoadTex("img_larva-red", "Textures/img/img_larva-red") == false) 
		{
			return false;
		}
		 
		if (LoadTex("img_event_bar", "Textures/img/img_event_bar") == false) 
		{
			return false;
		}
		if (LoadTex("img_no-message", "Textures/img/img_no-message") == false) 
		{
			return false;
		}
		if (LoadTex("img_pop_lucky-gift", "Textures/img/img_pop_lucky-gift") == false) 
		{
			return false;
		}
		if (LoadTex("img_kakao", "Textures/img/img_kakao") == false) 
		{
			return false;
		}
		// None of the keys from here to the end of LoadAllRes has a LoadSprite case of its own.
		// effect_text_score and effect_text_number are read indirectly by the digit cases, and the
		// rest are reachable in this class only through FindTexture or FindTexture2D.
		if (LoadTex("bg_ingame_coin", "Textures/bg/bg_ingame_coin") == false) 
		{
			return false;
		}
		if (LoadTex("bg_ingame_cover", "Textures/bg/bg_ingame_cover") == false) 
		{
			return false;
		}
		if (LoadTex("bg_ingame_time", "Textures/bg/bg_ingame_time") == false) 
		{
			return false;
		}
		if (LoadTex("bg_ingame_avatar", "Textures/bg/bg_ingame_avatar") == false) 
		{
			return false;
		}
		if (LoadTex("bg_ingame_item", "Textures/bg/bg_ingame_item") == false) 
		{
			return false;
		}
		// gem is a second entry for the path already stored as effect_gem_cham. The key differs,
		// so this is no duplicate-key error, and releasing one of the two keys leaves the other
		// loaded.
		if (LoadTex("gem", "Textures/effect/gem") == false) 
		{
			return false;
		}
		if (LoadTex("gem-sel", "Textures/effect/gem-sel") == false) 
		{
			return false;
		}
		if (LoadTex("gem-link", "Textures/effect/gem-link") == false) 
		{
			return false;
		}
		// LoadSprite never asks for effect_text_score by its own name. The effect_score,
		// score-digit, coin-digit and sausage-img cases all look it up under this key, so it must
		// stay loaded for all four.
		if (LoadTex("effect_text_score", "Textures/effect/effect_text_score") == false) 
		{
			return false;
		}
		// effect_text_number likewise feeds the link-count-digit, second-count-digit and
		// combo-count-digit cases.
		if (LoadTex("effect_text_number", "Textures/effect/effect_text_number") == false) 
		{
			return false;
		}
		if (LoadTex("effect_text", "Textures/effect/effect_text") == false) 
		{
			return false;
		}
		if (LoadTex("effect_frog", "Textures/effect/effect_frog") == false) 
		{
			return false;
		}
		if (LoadTex("explosion", "Textures/effect/explosion") == false) 
		{
			return false;
		}

		if (LoadTex("explosion-bomb", "Textures/effect/explosion-bomb") == false) 
		{
			return false;
		}
		if (LoadTex("explosion-line", "Textures/effect/explosion-line") == false) 
		{
			return false;
		}
		if (LoadTex("explosion-combo", "Textures/effect/explosion-combo") == false) 
		{
			return false;
		}
		if (LoadTex("explosion-cham", "Textures/effect/explosion-cham") == false) 
		{
			return false;
		}
		if (LoadTex("explosion-frog", "Textures/effect/explosion-frog") == false) 
		{
			return false;
		}
		if (LoadTex("fx_combo", "Textures/effect/fx/fx_combo") == false)
		{
			return false;
		}		
		if (LoadTex("fx_fever-mode", "Textures/effect/fx/fx_fever-mode") == false)
		{
			return false;
		}		
		
		
		if (LoadTex("img_game", "Textures/img/img_game") == false)
		{
			return false;
		}		
		if (LoadTex("img_ingame_time-bar1", "Textures/img/img_ingame_time-bar1") == false)
		{
			return false;
		}		
		
		
		// True only after every LoadTex call in this method succeeded; the textures from Init are
		// not checked again.
		return true;
	}
	
	
	/// <summary>
	/// Removes one key from textures_; an unknown key is ignored. Only the table entry goes: no
	/// Unity unload call is made, and other keys for the same resource path, such as icon_coin for
	/// icon_candy, remain. Afterwards FindTexture returns null for the key, LoadSprite builds a
	/// sprite with a null texture, and LoadTex can add the key again without logging a duplicate.
	/// </summary>
	public static void ReleaseRes(string key)
	{
		// An unknown key returns here, so releasing a key twice, or releasing one whose load
		// failed, has no effect.
		if (textures_.ContainsKey(key) == false)
		{
			return;
		}
		textures_[key] = null;
		
		textures_.Remove(key);	
	}
	
	
	
	/// <summary>
	/// Loads textureName through Resources.Load, whose path is relative to a Resources folder and
	/// carries no file extension, and stores the result under key. It returns false only when the
	/// load gives null or an object that is not a Texture, because the as cast turns a wrong type
	/// into null. A key that is already present is logged and keeps its first texture, since
	/// Dictionary.Add never overwrites, and the method still returns true.
	/// </summary>
	static bool LoadTex(string key, string textureName)
	{
		Texture tex = Resources.Load(textureName) as Texture;
		
		// The log names both the key and the path, so a failed load can be matched to its call;
		// the caller turns the false result into an early return.
		if (tex == null)
		{
			Debug.Log("Error: " + key + ", " + textureName + " not found");
			return false;
		}
		
		try
		{
			// Add throws ArgumentException on a duplicate key. Catching it here stops one repeated
			// key from aborting Init or LoadAllRes.
			textures_.Add(key, tex);
		}
		catch (System.ArgumentException e)
		{
			// Reached when key is already stored. e.Message carries the duplicate-key reason, and
			// the texture just loaded is not kept in the table.
			Debug.Log("Error: " + e.Message + " - " + key + ", " + textureName + " not found");
		}
		
		// Returns true both for a fresh add and for a duplicate key, so callers cannot tell the
		// two apart.
		return true;
	}
	
	
	
	/// <summary>
	/// Returns the stored texture for key, or null when the key was never loaded, its load failed,
	/// or it was released. ContainsKey and then the indexer do two lookups with the same
	/// case-sensitive comparison, so "Wait" does not find "wait".
	/// </summary>
	public static Texture FindTexture(string key)
	{		
		if (textures_.ContainsKey(key))
		{
			return textures_[key];
		}
		
		return null;
	}

	/// <summary>
	/// Uses the same lookup as FindTexture but with a direct cast. A stored Texture that is not a
	/// Texture2D therefore throws InvalidCastException instead of returning null; null comes back
	/// only for a missing key.
	/// </summary>
	public static Texture2D FindTexture2D(string key)
	{		
		if (textures_.ContainsKey(key))
		{
			return (Texture2D)textures_[key];
		}
		
		return null;
	}
	
	
	// sprite 초기화
	public static GUISprite LoadSprite(string spriteName, float x = 0, float y = 0)
	{
		// Returns null only for a name that has no case, after logging it; a null spriteName also
		// lands in the default branch. A known name always yields a new GUISprite, even when its
		// texture is missing from textures_, in which case t is null and the sprite is built with
		// it.
		GUISprite sprite = null;
		
		Texture t = null;
        // Matching is ordinal and case-sensitive. Most cases pass spriteName straight to
        // FindTexture, so their label must equal a LoadTex key. The effect_score, digit and
        // sausage-img cases instead read one of two fixed shared keys.
        switch (spriteName)
        {
			// Every case passes x and y through unchanged as the first two constructor arguments;
			// the remaining arguments are fixed per case.
			case "text_ready":
			case "text_start":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 158, 92, t, 0, 0);
				break;
			
			case "text_ok":
			case "text_ok-all":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 100, 32, t, 0, 0);
				break;
			// text_level-up and text_rank-up use identical arguments but sit in separate case
			// blocks.
			case "text_level-up":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 480, 140, t, 0, 0);
				break;
				
				
			case "text_rank-up":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 480, 140, t, 0, 0);
				break;
				
			// The (kr) and (us) variants share one case; the list of labels decides which keys
			// this branch accepts.
			case "text_(kr)league-up":
			case "text_(us)league-up":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 236, 40, t, 0, 0);
				break;
			
			case "text_(kr)score":
			case "text_(us)score":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 250, 40, t, 0, 0);
				break;
			
			case "tittle_(kr)accept1":
			case "tittle_(kr)accept2":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 300, 40, t, 0, 0);
				break;
			case "tittle_(kr)lucky-spin":
			case "tittle_(us)lucky-spin":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 108, 90, t, 0, 0);
				break;
				
			
			// Both main title variants call SetIndexSprite(3, 3, 9) right after construction, as
			// the tittle_pop variants below do.
			case "tittle_main(kr)":
			case "tittle_main(us)":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 300, 40, t, 0, 0);
				sprite.SetIndexSprite(3, 3, 9);
				break;

			case "tittle_pop(kr)":
			case "tittle_pop(us)":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 260, 30, t, 0, 0);
				sprite.SetIndexSprite(3, 3, 9);
				break;
			
			// Takes the same constructor arguments as tittle_pop(kr) but makes no SetIndexSprite
			// call.
			case "tittle_pop(kr)_coupon":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 260, 30, t, 0, 0);
				break;
			
			// bg_white-box is loaded by Init, so this case finds its texture before LoadAllRes
			// runs.
			case "bg_white-box":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 4, 4, t, 0, 0);
				break;
			
			case "bg_wait_type1":
			case "bg_wait_type2":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 150, 30, t, 0, 0);
				break;
			
			case "bg_tip":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 400, 100, t, 0, 0);
				break;
			
			case "bg_notice":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 480, 170, t, 0, 0);
				break;
			
			case "bg_check-box":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 24, 24, t, 0, 0);
				break;
			
			case "bg_check-box2":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 40, 40, t, 0, 0);
				break;
				
			case "bg_set_check-box1":
			case "bg_set_check-box2":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 40, 40, t, 0, 0);
				break;
				
			case "bg_top":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 454, 42, t, 0, 0);
				break;
				
			case "bg_main":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 454, 450, t, 0, 0);
				break;
				
			case "bg_ranking_league":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 320, 30, t, 0, 0);
				break;
				
			case "bg_main_text":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 278, 32, t, 0, 0);
				break;
			
			// The four bg_info keys share one case, and each still reads its own texture through
			// spriteName.
			case "bg_info1":
			case "bg_info2":
			case "bg_info3":
			case "bg_info4":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 380, 60, t, 0, 0);
				break;
			
			
			case "bg_info_score":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 144, 30, t, 0, 0);
				break;

			// bg_pop0 and bg_pop1 take identical arguments, (380, 300), but stay separate cases,
			// each with its own texture.
			case "bg_pop0":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 380, 300, t, 0, 0);
				break;
			
			case "bg_pop1":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 380, 300, t, 0, 0);
				break;
				
			case "bg_pop2":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 414, 450, t, 0, 0);
				break;
				
			case "bg_pop3":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 456, 154, t, 0, 0);
				break;
				
			case "bg_pop4":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 456, 292, t, 0, 0);
				break;
				
			case "bg_pop5":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 380, 406, t, 0, 0);
				break;
				
			case "bg_pop2_text":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 278, 32, t, 0, 0);
				break;
				
			case "bg_profile_name":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 240, 44, t, 0, 0);
				break;
				
			case "bg_record":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 170, 60, t, 0, 0);
				break;
				
			case "bg_setting_lenguage":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 354, 102, t, 0, 0);
				break;
			
			case "bg_pop1_name":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 286, 68, t, 0, 0);
				break;
				
			case "bg_pop1_m":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 286, 188, t, 0, 0);
				break;
				
			case "bg_pop1_s":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 286, 126, t, 0, 0);
				break;
				
			case "bg_characteristic":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 50, 50, t, 0, 0);
				break;
			
			case "bg_tap":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 140, 92, t, 0, 0);
				break;
			
			case "bg_avatar-box1":
			case "bg_avatar-box2":
			case "bg_avatar-box3":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 60, 60, t, 0, 0);
				break;
			
			case "bg_avatar-inven":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 390, 100, t, 0, 0);
				break;
			
			case "bg_avatar-info1":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 194, 54, t, 0, 0);
				break;
				
			case "bg_avatar-info2":
			case "bg_avatar-info3":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 194, 40, t, 0, 0);
				break;
			
			case "bg_version":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 72, 72, t, 0, 0);
				break;
				
			case "bg_version2":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 216, 81, t, 0, 0);
				break;
				
			case "bg_tip-page":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 26, 26, t, 0, 0);
				break;
				
			case "bg_upgrade-info":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 410, 102, t, 0, 0);
				break;
				
			case "bg_score":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 480, 450, t, 0, 0);
				break;
				
			case "bg_item-info":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 410, 86, t, 0, 0);
				break;
			
			case "bg_level-up2":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 200, 200, t, 0, 0);
				break;
				
			case "bg_rank-up1":
			case "bg_rank-up2":
			case "bg_rank-up3":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 390, 100, t, 0, 0);
				break;				
			
			case "bg_roulette":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 418, 455, t, 0, 0);
				break;
				
			
			case "bg_roulette-normal":
			case "bg_roulette-event":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 374, 374, t, 0, 0);
				break;
		
			case "bg_event_gauge":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 188, 38, t, 0, 0);
				break;
				
			
			case "bg_roulette-num":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 46, 43, t, 0, 0);
				break;
		
			
			case "wait":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 100, 100, t, 0, 0);
				// wait is the only effect, apart from effect_score-normal/best and effect_up, that
				// passes true as the last argument (loopReverse).
				sprite.AddAnim("wait-anim", 0, 0, 4, 1, 4, 8, -1, true);
				break;
			
			// In each animated case AddAnim is called right after construction, and it names the
			// animation with the case label plus -anim.
			case "fx_news":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 128, 128, t, 0, 0);
				sprite.AddAnim("fx_news-anim", 0, 0, 4, 2, 5, 8, -1, false);
				break;
				
		
			case "fx_event":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 128, 128, t, 0, 0);
				sprite.AddAnim("fx_event-anim", 0, 0, 4, 2, 5, 8, -1, false);
				break;
				
			
			case "effect_rank-up":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 60, 80, t, 0, 0);
				sprite.AddAnim("effect_rank-up-anim", 0, 0, 5, 1, 5, 12, -1, false);
				break;
				
			
			case "effect_event-on":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 71, 40, t, 0, 0);
				sprite.AddAnim("effect_event-on-anim", 0, 0, 3, 2, 6, 14, -1, false);
				break;
				
			
			case "effect_score-normal":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 130, 130, t, 0, 0);
				sprite.AddAnim("effect_score-normal-anim", 0, 0, 3, 1, 3, 8, -1, true);
				break;
			
			case "effect_score-best":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 130, 130, t, 0, 0);
				sprite.AddAnim("effect_score-best-anim", 0, 0, 3, 1, 3, 8, -1, true);
				break;
			
			// effect_score has no texture of its own: it reads effect_text_score with the same
			// arguments and SetIndexSprite call as score-digit, so both names produce equal
			// sprites.
			case "effect_score":
				t = FindTexture("effect_text_score");
				sprite = new GUISprite(x, y, 30, 37, t, 0, 0);
				sprite.SetIndexSprite(11, 1, 11);
				break;
				
			
			case "effect_up":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 480, 720, t, 0, 0);
				sprite.AddAnim("effect_up-anim", 0, 0, 2, 1, 2, 6, -1, true);
				break;
				
			
			// Passes 1 as the seventh AddAnim argument where most effects pass -1; fx_candy,
			// fx_coin and fx_menu_btn also pass 1.
			case "effect_roulette_needle":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 60, 60, t, 0, 0);
				sprite.AddAnim("effect_roulette_needle-anim", 0, 0, 4, 2, 7, 30, 1, false);
				break;
			
			
		
			case "effect_roulette_character":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 480, 720, t, 0, 0);
				sprite.AddAnim("effect_roulette_character-anim", 0, 0, 2, 1, 2, 4, -1, false);
				break;
			
			
			case "effect_roullette_result":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 170, 170, t, 0, 0);
				sprite.AddAnim("effect_roullette_result-anim", 0, 0, 3, 1, 3, 8, -1, false);
				break;
				
			
			case "effect_gem_cham":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 78, 78, t, 0, 0);				
				sprite.AddAnim("effect_gem_cham-anim", 0, 0, 1, 5, 5, 10, -1, false);			
				break;
				

			case "fx_rank-up":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 400, 80, t, 0, 0);
				sprite.AddAnim("fx_rank-up-anim", 0, 0, 2, 1, 2, 8, -1, false);
				break;
				
			
			case "fx_candy":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 40, 40, t, 0, 0);
				sprite.AddAnim("fx_candy-anim", 0, 0, 5, 1, 5, 6, 1, false);
				break;
				
				
			case "fx_coin":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 40, 40, t, 0, 0);
				sprite.AddAnim("fx_coin-anim", 0, 0, 5, 1, 5, 6, 1, false);
				break;
			
			case "fx_menu_btn":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 70, 74, t, 0, 0);
				sprite.AddAnim("fx_menu_btn-anim", 0, 0, 8, 1, 8, 10, 1, false);
				break;
				
			
			case "fx_avatar_btn":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 130, 80, t, 0, 0);
				sprite.AddAnim("fx_avatar_btn-anim", 0, 0, 4, 1, 4, 6, -1, false);
				break;
		
				
			
			case "icon_check":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 35, 26, t, 0, 0);
				break;
				
			case "icon_check2":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 26, 26, t, 0, 0);
				break;
				
			// Same texture and same SetIndexSprite(5, 1, 5) as icon_coin; the only difference is
			// the last constructor argument, 54 here and 0 there.
			case "icon_candy":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 54, 54, t, 0, 54);
				sprite.SetIndexSprite(5, 1, 5);
				break;
			
			case "icon_coin":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 54, 54, t, 0, 0);
				sprite.SetIndexSprite(5, 1, 5);
				break;
				
			case "icon_view":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 57, 57, t, 0, 0);
				break;
				
			case "icon_avatar":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 60, 60, t, 0, 0);
				sprite.SetIndexSprite(8, 3, 22);
				break;
			
			case "icon_item":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 60, 60, t, 0, 0);
				sprite.SetIndexSprite(4, 2, 6);
				break;
			
			case "icon_roulette":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 60, 60, t, 0, 0);
				sprite.SetIndexSprite(2, 1, 2);
				break;
			
			case "icon_flag":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 40, 40, t, 0, 0);
				sprite.SetIndexSprite(12, 8, 92);
				break;
			
			case "icon_flag_on":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 50, 50, t, 0, 0);
				break;
			
			case "icon_lv":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 50, 48, t, 0, 0);
				break;
				
			case "icon_rank":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 54, 58, t, 0, 0);
				sprite.SetIndexSprite(4, 1, 4);
				break;
				
			case "icon_record":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 36, 36, t, 0, 0);
				sprite.SetIndexSprite(7, 1, 7);
				break;
				
			case "icon_set":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 40, 40, t, 0, 0);
				sprite.SetIndexSprite(5, 1, 5);
				break;
				
			case "icon_flag_language":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 60, 60, t, 0, 0);
				sprite.SetIndexSprite(5, 1, 5);
				break;
			
			case "icon_language_on":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 60, 60, t, 0, 0);
				break;
				
			case "icon_message_notifications":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 26, 26, t, 0, 0);
				break;
				
			case "icon_tip-page":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 26, 26, t, 0, 0);
				break;
				
			case "icon_up-down":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 30, 19, t, 0, 0);
				sprite.SetIndexSprite(3, 1, 3);
				break;
			
			
		
			case "icon_band":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 62, 52, t, 0, 0);
				sprite.SetIndexSprite(5, 1, 5);
				break;
				
			case "icon_btn_you-tube":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 128, 52, t, 0, 0);
				break;
				
			case "icon_btn_avatar":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 130, 80, t, 0, 0);
				break;
			
			case "icon_btn_event":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 130, 80, t, 0, 0);
				break;
								
			case "icon_btn_today-1":
			case "icon_btn_today-2":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 140, 53, t, 0, 0);
				break;
			
			case "icon_btn_turn":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 174, 80, t, 0, 0);
				break;
			
			case "img_tittle":
			case "img_main_02":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 480, 720, t, 0, 0);
				break;
				
			case "img_bar-exp":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 100, 27, t, 0, 0);
				break;
			case "img_notice_top02":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 480, 70, t, 0, 0);
				break;
			
			case "img_score-exp1":
			case "img_score-exp2":
			case "img_score-exp3":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 14, 24, t, 0, 0);
				break;
			
			case "img_line":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 400, 2, t, 0, 0);
				break;
			
			case "img_event-banner":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 338, 87, t, 0, 0);
				break;
			
			
			// All seven tip labels fall through to one constructor call, and each reads its own
			// texture through spriteName.
			case "img_tip1":
			case "img_tip2":
			case "img_tip3":
			case "img_tip4":
			case "img_tip5":
			case "img_tip6":
			case "img_tip7":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 300, 280, t, 0, 0);
				break;
			
			case "img_check":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 72, 30, t, 0, 0);
				break;
			
			case "img_lv-max":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 72, 30, t, 0, 0);
				break;
				
			case "img_free":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 104, 104, t, 0, 0);
				break;
			
			case "img_sale":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 156, 92, t, 0, 0);
				break;
			
			
			case "img_pop_pause":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 286, 188, t, 0, 0);
				break;
				
			case "img_pop_last-fever":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 380, 300, t, 0, 0);
				break;
				
			case "img_level-up":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 480, 720, t, 0, 0);
				break;
				
			case "img_larva-yellow":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 146, 210, t, 0, 0);
				break;
				
				
			case "img_larva-red":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 88, 124, t, 0, 0);
				break;
				
			
			case "img_event_bar":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 114, 16, t, 0, 0);
				break;
				
			
			case "img_no-message":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 370, 300, t, 0, 0);
				break;
				
			
			case "img_pop_lucky-gift":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 286, 188, t, 0, 0);
				break;
			
		
			case "img_kakao":
				t = FindTexture(spriteName);
				sprite = new GUISprite(x, y, 414, 450, t, 0, 0);
				break;
				
		
			

	        // score-digit, coin-digit and sausage-img all read effect_text_score and differ in
	        // their last two constructor arguments: (0, 0), (0, 37) and (222, 37). sausage-img
	        // makes no SetIndexSprite call.
	        case "score-digit":
				t = FindTexture("effect_text_score");
				sprite = new GUISprite(x, y, 30, 37, t, 0, 0);
				sprite.SetIndexSprite(11, 1, 11);
				break;
			
	        case "coin-digit":
				t = FindTexture("effect_text_score");
				sprite = new GUISprite(x, y, 18, 23, t, 0, 37);
				sprite.SetIndexSprite(15, 1, 15);
				break;
			
			// The count digits of effect_text_number, laid out as ResMgr reads them.
	        case "link-count-digit":
				t = FindTexture("effect_text_number");
				sprite = new GUISprite(x, y, 36, 57, t, 0, 0);
				sprite.SetIndexSprite(15, 1, 15);
				break;
			
	        // second-count-digit and combo-count-digit read the same effect_text_number texture as
	        // link-count-digit, with 103 and 153 as the last constructor argument. All three use
	        // SetIndexSprite(15, 1, 15).
	        case "second-count-digit":
				t = FindTexture("effect_text_number");
				sprite = new GUISprite(x, y, 33, 51, t, 0, 103);
				sprite.SetIndexSprite(15, 1, 15);
				break;
			
	        case "combo-count-digit":
				t = FindTexture("effect_text_number");
				sprite = new GUISprite(x, y, 50, 55, t, 0, 153);
				sprite.SetIndexSprite(15, 1, 15);
				break;
			
	        case "sausage-img":
				t = FindTexture("effect_text_score");
				sprite = new GUISprite(x, y, 24, 23, t, 222, 37);
				break;
			
				
	        // An unknown name is logged and leaves sprite null, and that null is returned, so
	        // callers must check the result before using it.
	        default:
  				Debug.Log("Error: no gui sprite! - " + spriteName);			
	            break;
        }
		
		// Every case assigns sprite before its break, so a null here means the default branch ran.
		return sprite;
	}
}
