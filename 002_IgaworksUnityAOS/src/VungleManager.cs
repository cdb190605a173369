/*
 * Singleton bridge for rewarded video ads. ShowAd stores the reward type, shows a wait dialog and
 * asks the Android side to play an ad. The string callbacks then update videoAd and the music, and
 * when a view completes they offer a reward. The stored rewardType is the state shared between the
 * request and every later callback, so it picks the music and the reward.
 */
using UnityEngine;

public class VungleManager : MonoBehaviour
{
  private static VungleManager _instance = null;
  public static VungleManager I
  {
    get { return GetInstance(); }
  }

  public class AdInfo
  {
    public bool show = false;
    public bool loaded = false;
  }

  public enum RewardType
  {
    NONE,
    COIN,
    ROULETTE,
  }

  private RewardType rewardType = RewardType.NONE;
  public AdInfo videoAd = new AdInfo();

  private static VungleManager GetInstance()
  {
    if (_instance == null)
      _instance = (new GameObject("VungleManager")).AddComponent<VungleManager>();
    return _instance;
  }

  // Use this for initialization
  void Start () {
  }
  
  // Update is called once per frame
  void Update () {
  }
  
  void OnShowAd(string result)
  {
    Main.I.guiWaitDlg.Enable(false);
    
    // Only "1" counts as shown. The wait dialog is closed in either case.
    if (result == "1")
    {
      videoAd.show = true;
    }
    else
    {
      Main.I.guiMessageBoxDlg.Enable(true, SystemTextInfo.FindSysTextSpec(155).description, null);
    }
  }

  void OnAdStart(string result)
  {
    videoAd.loaded = true;
    
    AudioMgr.StopMusic();
  }
  
  void OnAdEnd(string result)
  {
    videoAd.loaded = false;
    
    // Any type other than COIN, including NONE, resumes the roulette music.
    if (rewardType == RewardType.COIN)
      AudioMgr.PlayMusic("main-bgm");
    else
      AudioMgr.PlayMusic("roulette-bgm");
  }
  
  void OnVungleView(string result)
  {
    // Needs at least three '!'-separated tokens, or indexing throws. "x!3!3" grants the reward,
    // while "x!2!3" does not.
    string[] token = result.Split('!');
    
    if (token[1].Equals(token[2]))
    {
      if (rewardType == RewardType.COIN)
      {
        Main.I.guiMessageBoxDlg.Enable(true, SystemTextInfo.FindSysTextSpec(152).description, OnRewardCoin);
      }
      else if (rewardType == RewardType.ROULETTE)
      {
        Main.I.guiMessageBoxDlg.Enable(true, SystemTextInfo.FindSysTextSpec(151).description, OnRewardRoulette);
      }
    }
    
    // Cleared whether or not a reward was offered.
    videoAd.show = false;
  }

  void OnRewardCoin()
  {
    Main.I.SendCS_EARN_CASH_REQ(0, 100, 0, "Vungle Free Coin");
    // The array element is cast, incremented in place and then sent as the updated daily count.
    User.DailyCountData dailyCountData = (User.DailyCountData)Main.I.user.dailyCountDataArray[(int)User.DailyCountType.VIDEO_ADS_FREE_COIN];
    dailyCountData.count++;
    Main.I.SendCS_UPDATE_DAILY_COUNT_REQ(dailyCountData);
  }
  
  void OnRewardRoulette()
  {
    Main.I.SendCS_EARN_CASH_REQ(0, 0, 1, "Vungle Free Roulette");
    User.DailyCountData dailyCountData = (User.DailyCountData)Main.I.user.dailyCountDataArray[(int)User.DailyCountType.VIDEO_ADS_FREE_ROULETTE];
    dailyCountData.count++;
    Main.I.SendCS_UPDATE_DAILY_COUNT_REQ(dailyCountData);
  }

  public void Init()
  {
    AndroidManager.I.Call("Vungle_Init");
  }
  
  public void ShowAd(RewardType reward_type)
  {
    // Set before the Android call, because the later callbacks read it.
    rewardType = reward_type;

    Main.I.guiWaitDlg.Enable(true, SystemTextInfo.FindSysTextSpec(30).description, string.Empty);

    AndroidManager.I.Call("Vungle_ShowAd");
  }
}
