using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// Each platform bridge's round trip through the device stand-in: a call out, the answer sent back
/// by SendMessage (delivered at the start of the next frame), and the event the game listens to.
/// </summary>
public class BridgeTests : IDisposable
{
	private readonly string dataPath = Path.Combine(Path.GetTempPath(), "bridge-tests-" + Guid.NewGuid().ToString("N"));

	/// What the bridge raised: "send E" for SendEvent, "E R" for ReceiveEvent.
	private readonly List<string> events = new List<string>();

	public BridgeTests()
	{
		Frames.Shutdown();
		Application.persistentDataPath = dataPath;
	}

	public void Dispose()
	{
		Frames.Shutdown();
		Main.I = null;
		if (Directory.Exists(dataPath))
		{
			Directory.Delete(dataPath, true);
		}
	}

	/// Runs the call, then one frame; only SendEvent may come within the call itself, the answer
	/// comes with the frame.
	private string[] RoundTrip(Action call)
	{
		events.Clear();
		call();
		Assert.All(events, e => Assert.StartsWith("send ", e));
		Frames.Run();
		return events.ToArray();
	}

	[Fact]
	public void FacebookIsSignedOutAtStartAndSignsInWhenAsked()
	{
		FacebookManager fb = FacebookManager.I;
		fb.SendEvent += e => events.Add("send " + e);
		fb.ReceiveEvent += (e, r) => events.Add(e + " " + r);

		Assert.Equal(new[] { "Login 2" }, RoundTrip(fb.Init));
		Assert.False(fb.isLogin);

		Assert.Equal(new[] { "send Login", "Login 1" }, RoundTrip(fb.Login));
		Assert.True(fb.isLogin);
		Assert.False(string.IsNullOrEmpty(fb.userKey));

		Assert.Equal(new[] { "send GetInstalledFriendInfo", "GetInstalledFriendInfo 0" }, RoundTrip(fb.GetInstalledFriendInfo));
		Assert.Empty(fb.friendKeyList);

		Assert.Equal(new[] { "InvitationFriend 1" }, RoundTrip(() => fb.InvitationFriend("come and play")));

		Assert.Equal(new[] { "send Logout", "Logout 1" }, RoundTrip(fb.Logout));
		Assert.False(fb.isLogin);
	}

	[Fact]
	public void PlayGamesIsSignedOutAtStartAndSignsInWithAUserKey()
	{
		GooglePlayGameServiceManager gpgs = GooglePlayGameServiceManager.I;
		gpgs.SendEvent += e => events.Add("send " + e);
		gpgs.ReceiveEvent += (e, r) => events.Add(e + " " + r);

		bool ready = false;
		Assert.Equal(new[] { "Login 0" }, RoundTrip(() => ready = gpgs.Init()));
		Assert.True(ready);
		Assert.False(gpgs.isLogin);

		string[] login = RoundTrip(gpgs.Login);
		Assert.Equal(2, login.Length);
		Assert.Equal("send Login", login[0]);
		Assert.True(gpgs.isLogin);
		Assert.Equal("Login " + gpgs.userKey, login[1]);
		Assert.NotEqual("0", gpgs.userKey);

		Assert.Equal(new[] { "send Logout", "Logout 1" }, RoundTrip(gpgs.Logout));
		Assert.False(gpgs.isLogin);
	}

	[Fact]
	public void AdmobInterstitialOpensAndClosesAtOnce()
	{
		GoogleAdmobManager admob = GoogleAdmobManager.I;
		admob.SendEvent += e => events.Add("send " + e);
		admob.ReceiveEvent += (e, r) => events.Add(e + " " + r);

		admob.CreateBanner();
		admob.CreateInterstitialAd();

		string[] shown = RoundTrip(() =>
		{
			admob.ShowInterstitialAd();
			Assert.True(admob.isShowInterstitialAd);
		});
		Assert.Equal(new[] { "send ShowInterstitialAd", "OpenedAd 1", "ClosedAd 1" }, shown);
		Assert.False(admob.isShowInterstitialAd);
	}

	[Fact]
	public void VungleVideoFinishesTheFrameAfterItPlays()
	{
		new GameObject("VungleAdsHelper").AddComponent<VungleAdsHelper>();
		Frames.Run();
		Assert.True(VungleAdsHelper.IsReady());

		List<ShowResult> results = new List<ShowResult>();
		VungleAdsHelper.PlayAd(r => results.Add(r));
		Assert.Empty(results);
		Frames.Run();

		Assert.Equal(new[] { ShowResult.Finished }, results);
	}

	[Fact]
	public void MetapsOfferWallPointsReachTheManager()
	{
		// Main only holds the state MetapsManager.Update reads; disabled, it does not start the game.
		GameObject mainObject = new GameObject("Main");
		mainObject.AddComponent<Main>().enabled = false;

		MetapsManager metaps = MetapsManager.I;
		Frames.Run();
		metaps.Connect();
		Assert.True(metaps.login);

		metaps.LaunchOfferWall("player", "scenario");
		Assert.Equal(0, metaps.metapsPoint);
		Frames.Run();

		Assert.True(metaps.metapsPoint > 0);
		Assert.Equal(metaps.metapsPoint, PlayerPrefs.GetInt("metaps_point", 0));
	}
}
