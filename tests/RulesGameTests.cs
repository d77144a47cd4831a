/*
 * Tests the game's classes directly rather than through play scripts. Each test resets with
 * Play.Fresh and Host.Start, loads a scene when it needs one, calls components found by name, and
 * steps time with EngineHost.Run or Step. Out captures what a block prints, and Set writes private
 * fields by reflection to force timers and counters. Player signs in a player with known stats and
 * posts a save, and tests that use it call SignOut at the end because the profile fields are
 * static and would carry into later tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules the game rests on: audio tracks and effects, ads, rate-us, bonus bar, leaderboard, cloud save, purchases.</summary>
public class RulesGameTests
{
	/// <summary>What the code printed while the action ran.</summary>
	static string Out(Action action)
	{
		// The old writer is kept and restored in finally, so an assertion failing inside the
		// action never leaves the console captured.
		TextWriter old = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(old);
		}
		return w.ToString();
	}

	/// <summary>
	/// Counts non-overlapping occurrences by splitting: "xShowAdxShowAd" split on "ShowAd" gives
	/// three parts, so 2.
	/// </summary>
	static int Count(string text, string part) => text.Split(part).Length - 1;

	static T Get<T>(string name) => Host.Find(name).GetComponent<T>();

	/// <summary>
	/// Only instance non-public fields declared on the object's own type are found. For a missing
	/// name GetField returns null and SetValue throws NullReferenceException.
	/// </summary>
	static void Set(object o, string field, object value) => o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);

	/// <summary>A fresh engine with the scene loaded and started.</summary>
	static void Scene(string name)
	{
		Host.Start();
		Play.Fresh();
		EngineHost.LoadScene(name);
		// A short run lets the scene's objects start before the test touches them.
		EngineHost.Run(0.1f);
	}

	/// <summary>WordMain with a signed-in player who has posted a save through NDatabase.</summary>
	static NProfileManager Player()
	{
		Scene("WordMain");
		NProfileManager p = NProfileManager.Instance;
		NProfileManager.id = "t3-player";
		NProfileManager.name = "T3 Player";
		NProfileManager.avatarUrl = "pic";
		(p.coin, p.totalStar, p.levelHidden, p.levelConnect) = (321, 99999, 7, 9);
		PlayerPrefs.SetInt("LastUnlockedLevel", 4);
		PlayerPrefs.SetInt("LastUnlockedWorld", 2);
		PlayerPrefs.SetInt("LastUnlockedPack", 1);
		File.WriteAllText(GameManager.SaveDataPath, "saved words");
		bool posted = false;
		// PostData completes asynchronously, so the flag is checked only after half a second of
		// engine time.
		NDatabase.Instance.PostData(() => posted = true);
		EngineHost.Run(0.5f);
		Assert.True(posted);
		return p;
	}

	static void SignOut() => NProfileManager.id = NProfileManager.name = NProfileManager.avatarUrl = string.Empty;

	[Fact]
	public void TrackClampsVolumeAndPanAndFadesToItsTarget()
	{
		Play.Fresh();
		GameObject g = new GameObject("Track");
		// Setting volume clamps it to 0..1 and pan to -1..1, and the pan is read back from the
		// track's second AudioSource: 1.5 gives 1, -1 gives 0, 3 gives 1, -3 gives -1.
		KCTrack t = new KCTrack(AlteVex.TrackType.Ruby, g);
		t.Volume = 1.5f;
		float loud = t.Volume;
		t.Volume = -1f;
		t.Pan = 3f;
		float right = g.GetComponents<AudioSource>()[1].panStereo;
		t.Pan = -3f;
		Assert.Equal((1f, 0f, 1f, -1f), (loud, t.Volume, right, t.Pan));
		int done = 0;
		t.Volume = 0.2f;
		// Fades from 0.2 to 1 over 4 s, so halfway through the volume is near 0.6.
		t.SetVolumeTarget(1f, 4f, () => done++);
		EngineHost.Run(2f);
		Assert.InRange(t.Volume, 0.55f, 0.65f);
		EngineHost.Run(2.05f);
		Assert.Equal((1f, 1), (t.Volume, done));
		// The fade has ended: nothing moves the volume any more.
		t.Volume = 0.5f;
		EngineHost.Run(0.5f);
		Assert.Equal(0.5f, t.Volume);
		// Zero time: at once, the running fade cancelled, no callback.
		t.SetVolumeTarget(0f, 2f, () => done += 10);
		EngineHost.Run(0.5f);
		t.SetVolumeTarget(0.9f, 0f, () => done += 100);
		Assert.Equal(0.9f, t.Volume);
		EngineHost.Run(2f);
		Assert.Equal((0.9f, 1), (t.Volume, done));
		// A fade started during another: the earlier end no longer fires.
		t.FadeIn(4f, 0.2f);
		EngineHost.Run(1f);
		// The new 8 s fade replaces the FadeIn, and its own end is still 4.5 s away, so done stays
		// 1.
		t.SetVolumeTarget(0f, 8f, () => done += 1000);
		EngineHost.Run(3.5f);
		Assert.Equal(1, done);
		Assert.InRange(t.Volume, 0.15f, 0.3f);
	}

	[Fact]
	public void EffectsRingThroughTheirSourcesAndAnIdPlaysOnceAFrame()
	{
		Host.Start();
		Play.Fresh();
		new GameObject("Camera").AddComponent<Camera>();
		// Thirty-six requests produce 35 distinct sources, and the 36th reuses the first, so the
		// sources form a ring of 35.
		AudioSource[] ring = Enumerable.Range(0, 36).Select(i => AlteVex.PlaySoundGameClips("Coin")).ToArray();
		Assert.Equal(35, ring.Distinct().Count());
		Assert.Same(ring[0], ring[35]);
		List<string> played = new List<string>();
		void Sound(string id, bool autoReset)
		{
			AudioSource s = AlteVex.PlaySoundEffect(id, false, autoReset);
			// Records the clip name, or "-" when the call returned no source.
			played.Add(s == null ? "-" : s.clip.name);
		}
		foreach (string id in new[] { "Coin", "Star" })
		{
			for (int i = 0; i < 3; i++)
			{
				Sound(id, id == "Coin");
				Sound(id, id == "Coin");
				// Two requests per frame: the second in the same frame returns null. Coin, with
				// autoReset, cycles Coin_1, Coin_2, Coin_1; Star, without it, stays on Star_2.
				EngineHost.Step();
			}
		}
		Assert.Equal("Coin_1 - Coin_2 - Coin_1 - Star_1 - Star_2 - Star_2 -", string.Join(" ", played));
		// An unknown id throws KeyNotFoundException rather than returning null.
		Assert.Throws<KeyNotFoundException>(() => AlteVex.PlaySoundEffect("NoSuchSound"));
	}

	[Fact]
	public void RenderedMusicCrossfadesBetweenItsTwoTracksAndKeepsAnUnknownName()
	{
		Host.Start();
		Play.Fresh();
		new GameObject("Camera").AddComponent<Camera>();
		// Finds the singleton's source by clip name; Single throws if none or more than one has
		// it.
		AudioSource Source(string clip) => AlteVex.Singleton.GetComponents<AudioSource>().Single(s => s.clip != null && s.clip.name == clip);
		AlteVex.PlayRenderedMusic("Main_music", 1f, 1f);
		EngineHost.Run(1.1f);
		AudioSource main = Source("Main_music");
		Assert.Equal((true, 1f), (main.isPlaying, main.volume));
		AlteVex.PlayRenderedMusic("Overworld1", 1f, 1f);
		EngineHost.Run(0.5f);
		AudioSource over = Source("Overworld1");
		// Mid-crossfade both tracks play, one going down, one coming up.
		Assert.True(main.isPlaying && over.isPlaying);
		Assert.InRange(main.volume, 0.4f, 0.6f);
		Assert.InRange(over.volume, 0.4f, 0.6f);
		EngineHost.Run(0.6f);
		Assert.Equal((false, true, 1f), (main.isPlaying, over.isPlaying, over.volume));
		// The current track again: no restart, no fade.
		AlteVex.PlayRenderedMusic("Overworld1", 1f, 1f);
		EngineHost.Run(0.5f);
		Assert.Equal((true, 1f), (over.isPlaying, over.volume));
		// The track has been playing since its request, about 0.5 + 0.6 + 0.5 = 1.6 s, so a
		// restart would show a smaller time.
		Assert.True(over.time > 1.5f);
		// An unknown name fades the old track out and plays nothing, yet becomes current.
		AlteVex.PlayRenderedMusic("NoSuchTrack", 1f, 1f);
		EngineHost.Run(1.1f);
		Assert.False(over.isPlaying || main.isPlaying);
		Assert.Equal("NoSuchTrack", AlteVex.Singleton.currentRenderTrackId);
	}

	[Fact]
	public void InterstitialComesByCountdownAndDelayOrForcedAndNeverAfterRemoveAds()
	{
		Scene("WordMain");
		NAdManager ads = NAdManager.Instance;
		List<bool> answers = new List<bool>();
		// Due puts nextAdsTime one second in the past, so the delay no longer blocks.
		void Due() => Set(ads, "nextAdsTime", DateTime.UtcNow.AddSeconds(-1));
		string shown = Out(() =>
		{
			// Due at once, then not again inside the 5 s gap unless forced.
			answers.Add(ads.ShowAds());
			answers.Add(ads.ShowAds());
			answers.Add(ads.ShowAds(true));
			Due();
			answers.Add(ads.ShowAds());
			// With two calls left on the countdown the gap alone is not enough.
			Set(ads, "countForAds", 1);
			Due();
			answers.Add(ads.ShowAds());
			answers.Add(ads.ShowAds());
		});
		// Trace: due → true; inside the gap → false; forced → true; due → true; one call left on
		// the countdown → false; countdown spent → true.
		Assert.Equal(new[] { true, false, true, true, false, true }, answers);
		// Each true answer printed one ShowAd Normal line, which makes four.
		Assert.Equal(4, Count(shown, "ShowAd Normal"));
		PlayerPrefsX.SetBool("isRemoveAds", true);
		Due();
		// With ads removed, both calls still return true but print nothing.
		Assert.Equal(0, Count(Out(() => Assert.True(ads.ShowAds(true) && ads.ShowAds())), "ShowAd"));
	}

	[Fact]
	public void RateUsComesByCounterTimerOrTestFlagAndNeverAfterAReview()
	{
		Scene("WordMain");
		NReview review = Get<NReview>("Review");
		GameObject panel = review.mainPanel;
		List<bool> shown = new List<bool>();
		void Ask()
		{
			// Closing the panel before each ask makes activeSelf report whether that ask showed
			// it.
			panel.SetActive(false);
			review.ShowRateUs();
			shown.Add(panel.activeSelf);
		}
		// counterShow 3, timer 10 minutes away: the third call shows it.
		Ask();
		Ask();
		Ask();
		// Showing the panel resets counterShow to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("counterShow"));
		// An expired timer alone shows the panel on the next ask, but the ask after it does not
		// show. isTest forces it to show.
		PlayerPrefsX.SetLong("timerShow", DateTime.UtcNow.AddMinutes(-1).Ticks);
		Ask();
		Ask();
		review.isTest = true;
		Ask();
		review.isTest = false;
		Assert.Equal(new[] { false, false, true, true, false, true }, shown);
		review.RateStar(4);
		review.Submit();
		PlayerPrefs.SetInt("counterShow", 9);
		PlayerPrefsX.SetLong("timerShow", 1L);
		// After a submitted review, a high counter and an expired timer show nothing, and the
		// counter is left untouched.
		Ask();
		Assert.Equal((false, 9), (panel.activeSelf, PlayerPrefs.GetInt("counterShow")));
	}

	[Fact]
	public void BonusBarLeftFullWrapsToZeroAndAReplayRunsWithoutBonus()
	{
		Host.Start();
		Play.Fresh();
		// The bar is stored full and level 5 is unlocked, so completing level 2 is a replay.
		PlayerPrefs.SetInt("n_bonus", 10);
		PlayerPrefs.SetInt("LastUnlockedLevel", 5);
		EngineHost.LoadScene("WordMain");
		EngineHost.Run(0.1f);
		EngineHost.LoadScene("MainScene");
		EngineHost.Run(0.1f);
		LevelsParser.selectedPack = LevelsParser.selectedWorld = 0;
		Get<ConnectGame>("ConnectGame").Complete(2);
		// Completing wraps the full bar to 0 both on screen and in n_bonus at once.
		Assert.Equal((0, "0/10"), (NProfileManager.Instance.bonusStarProgress, Get<Text>("TextBonus").text));
		Assert.Equal(0, PlayerPrefs.GetInt("n_bonus", -1));
		GameObject home = Host.Find("BtnHome");
		EngineHost.Run(0.5f);
		Assert.False(home.activeSelf);
		// No bonus: the buttons come back after 1 s, the bar stays empty.
		EngineHost.Run(1f);
		Assert.True(home.activeSelf);
		Assert.Equal((0f, "0/10", 0), (Get<Image>("BarBonus").fillAmount, Get<Text>("TextBonus").text, NProfileManager.Instance.bonusStarProgress));
	}

	[Fact]
	public void LeaderBoardTintsTheOwnRowAndAppendsNothingWhenItIsListed()
	{
		// The server knows the player, so an absent row would be fetched and appended.
		Player();
		NLeaderBoard board = Get<NLeaderBoard>("LeaderBoard");
		int before = board.globalList.Count;
		// Rows are name;;score;id, separated by newlines. The player's own id is already in the
		// list, so nothing extra is fetched or appended.
		board.CreateGlobal("Ann;;50;a1\nT3 Player;;40;t3-player\n");
		EngineHost.Run(0.5f);
		Color green = new Color32(194, 233, 73, 255);
		Assert.Equal(new[] { Color.white, green }, board.globalList.Skip(before).Select(r => r.GetComponent<Image>().color));
		NFriendPanel own = board.globalList.Last().GetComponent<NFriendPanel>();
		// The own row takes its rank from its place in the list, 2nd, and its score from the row,
		// 40.
		Assert.Equal(("2", "40"), (own.rank.text, own.score.text));
		SignOut();
	}

	[Fact]
	public void CloudSaveComesBackInTheFormatsTheGameReads()
	{
		NProfileManager p = Player();
		string load = null, rank = null, world = null;
		NDatabase.Instance.GetDataLoadData(s => load = s);
		NDatabase.Instance.GetDataMyRank(s => rank = s);
		NDatabase.Instance.GetData(s => world = s);
		EngineHost.Run(0.5f);
		// The load string is coin###totalStar###save
		// text###level;world;pack###levelHidden###levelConnect, built from the values Player set.
		Assert.Equal("321###99999###saved words###4;2;1###7###9", load);
		// The rank string is position;name;picture;total stars.
		Assert.Equal("1;T3 Player;pic;99999", rank);
		Assert.StartsWith("T3 Player;pic;99999;t3-player\n", world);
		// LoadDataWord puts every field back where the game keeps it.
		(p.coin, p.totalStar, p.levelHidden, p.levelConnect) = (0, 0, 0, 0);
		foreach (string key in new[] { "LastUnlockedLevel", "LastUnlockedWorld", "LastUnlockedPack", "levelHidden", "levelConnect" }) PlayerPrefs.SetInt(key, 0);
		// The save file is overwritten first so the check below proves LoadDataWord rewrote it.
		File.WriteAllText(GameManager.SaveDataPath, "null");
		p.LoadDataWord(load);
		Assert.Equal((321, 99999, 7, 9), (p.coin, p.totalStar, p.levelHidden, p.levelConnect));
		Assert.Equal((4, 2, 1, 7, 9), (PlayerPrefs.GetInt("LastUnlockedLevel"), PlayerPrefs.GetInt("LastUnlockedWorld"), PlayerPrefs.GetInt("LastUnlockedPack"), PlayerPrefs.GetInt("levelHidden"), PlayerPrefs.GetInt("levelConnect")));
		Assert.Equal("saved words", File.ReadAllText(GameManager.SaveDataPath));
		// LoadDataWord also refreshes the header's coin text.
		Assert.Equal("321", Get<Text>("Canvas/Header/HeaderCoin/TextCoin").text);
		SignOut();
	}

	[Fact]
	public void PurchaseIsUnpaidUntilTheTestPays()
	{
		Scene("WordMain");
		IAPManager shop = Get<IAPManager>("Shop");
		int coins = NProfileManager.Instance.coin;
		shop.BuyHC2();
		EngineHost.Run(2f);
		// BuyHC2 alone changes nothing. Coins arrive only when the store reports the purchase.
		Assert.Equal(coins, NProfileManager.Instance.coin);
		IAPController.Singleton.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition(IAPSetting._unlock2, ProductType.Consumable))));
		EngineHost.Run(2f);
		// The _unlock2 product adds 500 coins.
		Assert.Equal(coins + 500, NProfileManager.Instance.coin);
		shop.BuyRemoveAds();
		EngineHost.Run(0.5f);
		Assert.False(PlayerPrefsX.GetBool("isRemoveAds"));
		IAPController.Singleton.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition(IAPSetting._removeAds, ProductType.Consumable))));
		// The remove-ads product sets both the isRemoveAds flag and ADSREMOVED to 1.
		Assert.Equal((true, 1), (PlayerPrefsX.GetBool("isRemoveAds"), PlayerPrefs.GetInt("ADSREMOVED")));
		// The coin animation tells its caller once every coin is counted.
		int told = 0;
		coins = NProfileManager.Instance.coin;
		shop.iapItemList[0].AnimationCollectCoin(() => told = NProfileManager.Instance.coin);
		EngineHost.Run(2f);
		// The callback reads the coins after the first item's animation has added its 200.
		Assert.Equal(coins + 200, told);
	}
}
