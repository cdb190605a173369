using System.Linq;
using System.Reflection;
using Xunit;

/// <summary>
/// The store's tabs, as a player uses them between the main menu's ready button and the game.
/// </summary>
public class StoreTests
{
	// Screen centres of the store's controls.
	const string UPGRADE_TAB = "tap 117 111", ITEM_TAB = "tap 239 111", AVATAR_TAB = "tap 361 111", CLOSE = "tap 443 99";
	const string WATCH = "tap 83 307", BOOSTER = "tap 187 307", EXP_X2 = "tap 291 307", HYPER_FROG = "tap 395 307";
	const string BOMB = "tap 187 307", CHAM = "tap 395 307", BUY = "tap 383 198", BOX_OK = "tap 174 404", BOX_ONLY_OK = "tap 240 404";
	const string SHOP_BUY = "tap 369 176", LIST_0 = "tap 75 293", SLOT_0 = "tap 92 203", SLOT_1 = "tap 383 203";

	/// The avatars picked on the avatar tab.
	static int[] Equipped()
	{
		object tab = typeof(Store).GetField("guiAvatarDlg", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Main.I.store);
		return (int[])((int[])tab.GetType().GetField("equipAvatar", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tab)).Clone();
	}

	/// A new player with this much coin and candy, on the client and in the server's record.
	static GameRun Player(int coin, int cash)
	{
		GameRun run = new GameRun();
		run.ToMainMenu("Alice");
		run.server.users[0].coin = (uint)coin;
		run.server.users[0].cash = (uint)cash;
		Main.I.user.SetCoin(coin);
		Main.I.user.SetCash(cash);
		GamePlayTests.ToStore(run);
		return run;
	}

	/// On the upgrade tab, buys the bomb's next level (1000 coin for level 2).
	static void BuyBomb(GameRun run)
	{
		run.Do(UPGRADE_TAB);
		run.Do(BOMB);
		run.Do(BUY);
		run.Do("wait 1");
		run.Do(BOX_OK);
		run.Do("wait 1");
	}

	static uint Coin()
	{
		return Main.I.user.GetCoin();
	}

	static uint Cash()
	{
		return Main.I.user.GetCash();
	}

	[Fact]
	public void ItemTabChargesRefundsAndHoldsThree()
	{
		using (GameRun run = Player(2000, 10))
		{
			run.Do(WATCH);
			run.Do(HYPER_FROG);
			Assert.Equal(2000u - 300, Coin());
			Assert.Equal(10u - 3, Cash());
			run.Do(WATCH);
			Assert.Equal(2000u, Coin());
			Assert.Equal(0, Main.I.user.useItemData.item_watch_flag);

			run.Do(WATCH);
			run.Do(BOOSTER);
			run.Do(EXP_X2);
			Assert.Equal(2000u - 300 - 500, Coin());
			Assert.Equal(0, Main.I.user.useItemData.item_exp_x2_flag);

			run.Do(CLOSE);
			run.Do("wait 1");
			Assert.Equal(Main.MainState.MAIN_MENU, Main.I.mainState);
			Assert.Equal(2000u, Coin());
			Assert.Equal(10u, Cash());
		}
	}

	[Fact]
	public void UpgradeTabBuysOrOffersTheShop()
	{
		using (GameRun run = Player(1000, 0))
		{
			BuyBomb(run);
			Assert.Contains("CS_PURCHASE_ITEM_REQ", run.server.received);
			Assert.Equal(2, Main.I.user.itemData_.item_bomb_power_count_);
			Assert.Equal(0u, Coin());
			Assert.Equal(0u, run.server.users[0].coin);

			// Level 3 costs 2000 coin: the coin shop is offered.
			run.Do(BUY);
			run.Do("wait 1");
			run.Do(BOX_OK);
			run.Do("wait 1");
			Assert.True(Main.I.guiCoinShopDlg.enable);
			run.Do("key Escape");
			run.Do("wait 1");

			// The chameleon costs candy: the candy shop is asked for.
			run.Do(CHAM);
			run.Do(BUY);
			run.Do("wait 1");
			run.Do(BOX_OK);
			run.Do("wait 1");
			Assert.Contains("CS_PURCHASE_CASH_OPEN_REQ", run.server.received);
			Assert.Equal(1, run.Received("CS_PURCHASE_ITEM_REQ"));
		}
	}

	[Fact]
	public void AvatarShopAndTabEquipBothSlots()
	{
		using (GameRun run = Player(3000, 30))
		{
			// The avatar shop: the first two on its list cost coin (500 and 999).
			run.Do(AVATAR_TAB);
			run.Do("tap 378 317");
			run.Do("wait 1");
			for (int i = 0; i < 2; i++)
			{
				run.Do(SHOP_BUY);
				run.Do("wait 1");
				run.Do(BOX_ONLY_OK);
				run.Do("wait 1");
			}
			Assert.Equal(2, run.Received("CS_PURCHASE_AVATAR_REQ"));
			Assert.Equal(3000u - 500 - 999, Coin());
			Assert.Equal(2, Main.I.user.avatar_list_.Length);
			run.Do("key Escape");
			run.Do("wait 1");

			// Equip the first, then take it off by its slot.
			run.Do(LIST_0);
			Assert.Equal(new int[] { Main.I.user.GetAvatarIndex(0), 0 }, Equipped());
			run.Do(SLOT_0);
			Assert.Equal(new int[] { 0, 0 }, Equipped());

			// The second slot is bought with candy (item 36); then both slots take one.
			run.Do(SLOT_1);
			run.Do("wait 1");
			run.Do(BOX_OK);
			run.Do("wait 1");
			Assert.Equal(1, Main.I.user.itemData_.item_second_avatar_on_);
			Assert.Equal(0u, Cash());
			// The purchase refreshed the picks to the saved pair, the last avatar bought first.
			int[] both = { Main.I.user.GetAvatarIndex(1), Main.I.user.GetAvatarIndex(0) };
			run.Do(LIST_0);
			Assert.Equal(both, Equipped());

			// Leaving the store saves the pair.
			run.Do(CLOSE);
			run.Do("wait 1");
			Assert.Equal(both, run.server.users[0].avatar.Select(a => (int)a).ToArray());
		}
	}

	[Fact]
	public void TenthStartOffersAFreeAvatarForCandyForOneGame()
	{
		using (GameRun run = Player(0, 10))
		{
			// Nine games, each left through pause and quit; the tenth start brings the offer.
			for (int i = 0; i < 9; i++)
			{
				run.Tap("btn_ready]");
				run.Until("btn_ingame_pause]");
				Assert.Equal(Main.MainState.GAME, Main.I.mainState);
				run.Do("wait 1");
				run.Do("tap 440 40");
				run.Do("wait 1");
				run.Do("tap 395 490");
				GamePlayTests.ToStore(run);
			}
			run.Tap("btn_ready]");
			run.Do("wait 1");
			Assert.True(Main.I.store.GetType().GetField("guiFreeAvatarDlg", BindingFlags.NonPublic | BindingFlags.Instance)
				.GetValue(Main.I.store) is GUIFreeAvatarDlg offer && offer.enable);
			Assert.Equal(Main.MainState.STORE, Main.I.mainState);

			run.Do("tap 240 374");
			run.Do("wait 3");
			Assert.Equal(Main.MainState.GAME, Main.I.mainState);
			Assert.True(Main.I.user.freeAvatar_ > 0);
			Assert.Equal(Main.I.user.freeAvatar_, Main.I.gamePlay.GetAvatar(0));
			Assert.Equal(0u, run.server.users[0].cash);

			// It was for that game only: the next has the player's own avatars (none).
			run.Until("btn_ingame_pause]");
			run.Do("wait 1");
			run.Do("tap 440 40");
			run.Do("wait 1");
			run.Do("tap 395 490");
			GamePlayTests.ToPlay(run);
			Assert.Equal(0, Main.I.gamePlay.GetAvatar(0));
		}
	}

	[Fact]
	public void PicksHeldThroughPurchasesThenStartChangesAvatarAndPlaysWithThem()
	{
		using (GameRun run = Player(3000, 10))
		{
			// The top bar shows the server's balance less the picks (300 coin, 3 candy) the store holds.
			UserRecord server = run.server.users[0];
			run.Do(WATCH);
			run.Do(HYPER_FROG);
			Assert.Equal((server.coin - 300, server.cash - 3), (Coin(), Cash()));

			BuyBomb(run);
			Assert.Equal(3000u - 1000, server.coin);
			Assert.Equal((server.coin - 300, server.cash - 3), (Coin(), Cash()));

			// Bought: avatar 13 (three x5 gems at the start), then 12, which is then worn.
			run.Do(AVATAR_TAB);
			run.Do("tap 378 317");
			run.Do("wait 1");
			foreach (string buy in new[] { "tap 369 240", SHOP_BUY })
			{
				run.Do(buy);
				run.Do("wait 1");
				run.Do(BOX_ONLY_OK);
				run.Do("wait 1");
			}
			run.Do("key Escape");
			run.Do("wait 1");
			Assert.Equal(3000u - 1000 - 999 - 500, server.coin);
			Assert.Equal((server.coin - 300, server.cash - 3), (Coin(), Cash()));
			Assert.Equal(12, Main.I.user.avatar_[0]);
			Assert.Equal(13, Main.I.user.GetAvatarIndex(0));
			run.Do(LIST_0);

			int before = run.server.received.Count;
			run.Tap("btn_ready]");
			for (int i = 0; i < 40 && GamePlayTests.State() != "PLAY"; i++)
			{
				run.Do("wait 0.25");
			}

			Assert.Equal(new[] { "CS_CHANGE_AVATAR_REQ", "CS_START_GAME_REQ" },
				run.server.received.Skip(before).Where(r => r != "CS_CHECK_HACK_REQ").ToArray());
			Assert.Equal(Main.MainState.GAME, Main.I.mainState);
			Assert.Equal(13, Main.I.gamePlay.GetAvatar(0));
			Assert.Equal(3, GamePlayTests.Board().Cast<Cell>().Count(c => c.GetMultVal() == 5));
			Assert.True((float)GamePlayTests.Field("leftTime_") > Util.PLAY_SEC);
			Assert.True(Main.I.gamePlay.itemHyperFrogFlag);
			Assert.Equal((3000u - 1000 - 999 - 500 - 300, 10u - 3), (server.coin, server.cash));
		}
	}
}
