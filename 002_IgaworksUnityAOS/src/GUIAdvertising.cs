using UnityEngine;

/// <summary>
/// The banner and the interstitial over GoogleAdmobManager. While settingData.ad_free_flag is set
/// neither is shown, and a banner already up is taken down.
/// </summary>
public class GUIAdvertising
{
	bool showBannerAd = false;

//===============================================================================
	public void Update()
	{
		if(showBannerAd && Main.I.settingData.ad_free_flag != 0)
		{
			HideBannerAd();
		}
	}

//===============================================================================
	public void ShowBannerAd()
	{
		if(Main.I.settingData.ad_free_flag != 0) return;

		showBannerAd = true;
		GoogleAdmobManager.I.ShowBanner();
	}

	public void HideBannerAd()
	{
		showBannerAd = false;
		GoogleAdmobManager.I.HideBanner();
	}

	public bool IsShowBannerAd()
	{
		return showBannerAd;
	}

//===============================================================================
	public void ShowInterstitialAd()
	{
		if(Main.I.settingData.ad_free_flag != 0) return;

		GoogleAdmobManager.I.ShowInterstitialAd();
	}

	public bool IsShowInterstitialAd()
	{
		return GoogleAdmobManager.I.isShowInterstitialAd;
	}
}
