/*
 * Drives the whole game through Play.Run, which loads a scene, runs a semicolon-separated script
 * of wait, send, click, dump, key, net and scene commands, and returns everything printed. Each
 * test picks the dumped lines by object path with All or Play.Line and checks sprites, texts,
 * positions, volumes, active flags or the program's own log lines. A folder from Play.Folder holds
 * the player prefs file, so a second run on the same folder starts from what the first one saved.
 * The text-effect test instead starts Host and EngineHost by hand so it can read the built meshes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>Header, level complete, shop, ads, rate-us, popups, music and the UI parts, each started as the program starts it.</summary>
public class PlayTests
{
	// From the menu into MainScene, past NNativeGoogle's clearing of every game-time timer 4 s in.
	const string Connect = "wait 6;send WordMain GoConnect;wait 7;";

	/// <summary>
	/// Takes the first number after "key=", skipping one opening parenthesis or quote, so
	/// "pos=(100,50)" gives 100 and text="3" gives 3. It parses with the invariant culture so the
	/// decimal point reads the same on any machine.
	/// </summary>
	static float Num(string line, string key) => float.Parse(Regex.Match(line, key + "=[(\"]?(-?[\\d.]+)").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);

	[Fact]
	public void HeaderCombosRunStarsThatCountUpAndFlyToTheTotal()
	{
		string data = Play.Folder();
		// The Canary dump falls between the second and third combos and must show 01_Good playing.
		// ShowSaveGameStar and Complete then move the header's game stars into the total on the
		// complete screen.
		string o = Play.Run("WordMain", Connect + "send Header DeployCombo;wait 0.5;send Header DeployCombo;wait 0.05;dump Canary;wait 2;send Header DeployCombo;wait 3;"
			+ "dump Header;send Header ShowSaveGameStar starConnect;dump TextGameStar;send ConnectGame Complete 0;wait 0.1;dump TotalStar;wait 4;dump TotalStar;dump HeaderStar;dump GameStar", data);
		Assert.Contains("clip=01_Good volume=1 playing=True", o);
		Assert.Equal(new[] { "ComboGood", "ComboGreat" }, All(o, "Canvas/Header/ComboBadgeConnect(Clone)").Select(l => Regex.Match(l, "sprite=(\\w+)").Groups[1].Value));
		Assert.Equal(new[] { "\"+ 1\"", "\"+ 2\"" }, All(o, "Canvas/Header/StarRunConnect(Clone)/TextStarAdd").Select(l => l.Substring(l.IndexOf('"'))));
		// TextGameStar appears in three dumps (Header, TextGameStar, GameStar), and TotalStar in
		// two, 0.1 s and about 4 s after Complete.
		string[] game = All(o, "Canvas/Header/GameStar/TextGameStar"), total = All(o, "Canvas/ScreenComplete/Progress/TotalStar/TextTotalStarEnd");
		// The game star reads 3 after the three combos, stays 3 after ShowSaveGameStar, and drops
		// to 0 once Complete has flown the stars away.
		Assert.Equal(new[] { "text=\"3\"", "text=\"3\"", "text=\"0\"" }, game.Select(l => l.Substring(l.IndexOf("text="))));
		// Three stars jump from the game star to the total, which counts them in once and is saved.
		Assert.Equal(3, All(o, "Canvas/Header/GameStar/IconGameStar/StarComplete(Clone)").Length);
		// At 0.1 s after Complete the total still shows 0. About 4 s later all three stars have
		// landed, so it reads 3.
		Assert.Equal(new[] { 0f, 3f }, total.Select(l => Num(l, "text")));
		Assert.EndsWith("text=\"3\"", All(o, "Canvas/Header/HeaderStar/TextTotalStar").Last());
		// The saved total lands in playerprefs.json in the run's data folder, which is why this
		// test passes its own folder.
		Assert.Contains("\"n_totalLevel\":3,", File.ReadAllText(Path.Combine(data, "playerprefs.json")));
	}

	[Fact]
	public void LevelCompleteShowsTheLevelFillsTheBarAndOpensTheGiftAtTen()
	{
		// Builds completions for levels 1 to 8, each followed by 4 s for the complete screen's
		// animation. With level 0 before and level 9 after, there are ten completions, enough to
		// fill the bonus bar once.
		string levels = string.Concat(Enumerable.Range(1, 8).Select(i => $"send ConnectGame Complete {i};wait 4;"));
		string o = Play.Run("WordMain", Connect + "send ConnectGame SelectWorld 1;send ConnectGame Complete 0;wait 4;dump ScreenComplete;" + levels
			+ "send ConnectGame Complete 9;wait 0.7;dump Gift;wait 2;dump Progress;wait 2;dump Gift;wait 3;dump Progress;dump TextCoin;dump PanelReview");
		Assert.Contains("sprite=IconWorld1", Play.Line(o, "Canvas/ScreenComplete/CategoryIcon"));
		Assert.EndsWith("text=\"River 1\"", Play.Line(o, "Canvas/ScreenComplete/TextCategoryLevel"));
		string[] bonus = All(o, "Canvas/ScreenComplete/Progress/TextBonus"), bar = All(o, "Canvas/ScreenComplete/Progress/BarBonus");
		// The three TextBonus lines come from the first ScreenComplete dump and the two Progress
		// dumps: 1/10 after the first level, 10/10 when the tenth fills the bar, then 0/10 after
		// the gift wraps it.
		Assert.Equal(new[] { "1/10", "10/10", "0/10" }, bonus.Select(l => l.Split('"')[1]));
		// After one completion out of ten, the fill sits near 0.1.
		Assert.InRange(Num(bar[0], "fill"), 0.1f, 0.15f);
		Assert.Equal(new[] { 1f, 0f }, bar.Skip(1).Select(l => Num(l, "fill")));
		// The full bar shakes the gift, opens its lid, and its coins fly to the header.
		Assert.NotEqual(0f, Num(All(o, "Canvas/ScreenComplete/Progress/Gift")[1], "rotZ"));
		// On the second Gift dump, the lid's rotation reads 330, which is where it stops when
		// opened.
		Assert.Equal(330f, Num(All(o, "Canvas/ScreenComplete/Progress/GiftTop")[1], "rotZ"));
		Assert.Contains("active=True", All(o, "Canvas/ScreenComplete/Progress/CoinEffect")[1]);
		Assert.NotEmpty(All(o, "Canvas/ScreenComplete/Progress/Gift/Coin(Clone)"));
		// The gift's coins bring the header total from 0 to 20.
		Assert.EndsWith("text=\"20\"", Play.Line(o, "Canvas/Header/HeaderCoin/TextCoin"));
		Assert.Contains("active=True", Play.Line(o, "Canvas/Review/PanelReview"));
	}

	[Fact]
	public void ShopShowsPricesGivesNothingUnpaidPaysTheVideoAndNeedsTheNetwork()
	{
		// There is no Connect here, so the shop is used from the menu. ItemHC1 is never paid and
		// gives nothing. The video item pays out with flying coins. After net off, ItemHC2 is
		// tried without a network.
		string o = Play.Run("WordMain", "wait 6;click BtnShop;wait 0.5;dump PanelShop;click ItemHC1;wait 2;dump TextCoin;click ItemVideo;wait 0.3;dump ItemVideo;"
			+ "wait 2.5;dump HeaderCoin;net off;click ItemHC2;wait 0.2;dump PanelNoNet");
		Assert.EndsWith("text=\"$0.99\"", Play.Line(o, "Canvas/Shop/PanelShop/ItemHC5/PriceHC5"));
		Assert.Contains("not paid", o);
		// The first TextCoin dump shows the unpaid purchase added nothing. The HeaderCoin dump
		// after the video shows 40.
		Assert.Equal(new[] { "\"0\"", "\"40\"" }, All(o, "Canvas/Header/HeaderCoin/TextCoin").Select(l => l.Substring(l.IndexOf('"'))));
		Assert.NotEmpty(All(o, "Canvas/Shop/PanelShop/ItemVideo/Coin(Clone)"));
		// Offline the second purchase does not reach the store.
		Assert.Single(Regex.Matches(o, "Current Store Object"));
		Assert.Contains("active=True", Play.Line(o, "Canvas/NoNetAlert/PanelNoNet"));
	}

	[Fact]
	public void AdsKeepTheirDelayMakeTheBannerAlertWithoutVideoAndStopAfterRemoval()
	{
		// Two back-to-back NShowAds calls and a banner that is shown then dismissed come first,
		// then an interstitial. Two rewarded requests follow while offline, and finally a game
		// entered online so the native ad's loading state can be dumped 3 s and 7 s in.
		string o = Play.Run("WordMain", "wait 6;send AdManager NShowAds;send AdManager NShowAds;send AdManager ShowAdmobBanner;wait 0.5;send AdManager DisBannerAdmob;"
			+ "send AdManager ShowAdmodInter;wait 0.5;net off;send AdManager ShowAdRewardGG;send AdManager ShowAdRewardGG;wait 0.5;dump PanelAlertVideo;"
			+ "net on;send WordMain GoConnect;wait 3;dump NativeAdLoading;wait 4;dump NativeAdLoading");
		// Only one Unity Ads video is logged although NShowAds was sent twice: the second call
		// falls inside the ad delay.
		Assert.Single(Regex.Matches(o, "Unity Ads: video shown"));
		Assert.Matches("Banner shown at Bottom: ADMOB_BANNER_UNIT_ID(.|\n)*Banner destroyed", o);
		Assert.Contains("Ad shown: interstitial", o);
		Assert.Contains("HandleRewardBasedVideoRewarded", o);
		Assert.Contains("active=True", Play.Line(o, "Canvas/AlertVideo/PanelAlertVideo"));
		// The native ad's loading indicator is active 3 s into the game and gone by 7 s.
		Assert.Equal(new[] { "True", "False" }, All(o, "Canvas/ScreenGame/NativeAd/NativeAdLoading").Select(l => Regex.Match(l, "active=(\\w+)").Groups[1].Value));
		string data = Play.Folder();
		// This prefs file marks ads as removed before the second run starts, so the same calls
		// must show nothing.
		File.WriteAllText(Path.Combine(data, "playerprefs.json"), "{\"isRemoveAds\":1}");
		string removed = Play.Run("WordMain", "wait 6;send AdManager NShowAds;send AdManager ShowAdmobBanner;wait 0.5;dump BtnRemoveAds", data);
		Assert.DoesNotContain("ShowAds", removed);
		Assert.DoesNotContain("Banner shown", removed);
		Assert.Contains("active=False", Play.Line(removed, "Canvas/Menu/BtnRemoveAds"));
	}

	[Fact]
	public void RateUsComesOnTheThirdAskLightsStarsSendsByCountAndNeverReturns()
	{
		// Two asks don't show the panel; the third does. BtnSubmit is clicked before any star is
		// chosen, then RateStar2 is picked and submitted. Four later asks must leave the panel
		// closed.
		string o = Play.Run("WordMain", "wait 6;send Review ShowRateUs;send Review ShowRateUs;dump PanelReview;send Review ShowRateUs;click BtnSubmit;click RateStar2;dump PanelReview;"
			+ "click BtnSubmit;send Review ShowRateUs;send Review ShowRateUs;send Review ShowRateUs;send Review ShowRateUs;dump PanelReview");
		// The three PanelReview dumps come after the second ask, after the star was chosen, and
		// after the four later asks.
		Assert.Equal(new[] { "False", "True", "False" }, All(o, "Canvas/Review/PanelReview").Select(l => Regex.Match(l, "active=(\\w+)").Groups[1].Value));
		// Takes each star's sprite from the second dump, taken after RateStar2, so stars 1 and 2
		// are lit and star 3 is not.
		Assert.Equal("star_on star_on star_off", string.Join(" ", Enumerable.Range(1, 3).Select(i => Regex.Match(All(o, "Canvas/Review/PanelReview/RateStar" + i)[1], "sprite=(\\w+)").Groups[1].Value)));
		// Submit can't be tapped before a star is chosen.
		Assert.Contains("BtnSubmit can't be tapped", o);
		// Two stars send the player to the feedback mail exactly once.
		Assert.Single(Regex.Matches(o, "OpenURL mailto:support@wordgame.example\\?subject=\\S+Feedback"));
		// A fresh run with four stars opens the store page and never the mail.
		o = Play.Run("WordMain", "wait 6;send Review ShowRateUs;send Review ShowRateUs;send Review ShowRateUs;click RateStar4;click BtnSubmit");
		Assert.Contains("OpenURL market://details?id=", o);
		Assert.DoesNotContain("mailto:", o);
	}

	[Fact]
	public void FirstRunPopupsShowOnceAndOpenThePrivacyPage()
	{
		string data = Play.Folder();
		// The GDPR panel is dumped while scaling in at 0.1 s, fully shown at 1 s, and closed after
		// the privacy link and OK. The first game then opens the tutorial, which closes with its
		// button.
		string o = Play.Run("WordMain", "wait 0.1;dump PanelGDPR;wait 1;dump PanelGDPR;click BtnPrivacy;click BtnGDPROk;wait 5;dump PanelGDPR;"
			+ "send WordMain GoConnect;wait 3.5;dump PanelTutorial;click BtnTutorialClose;wait 1;dump PanelTutorial", data);
		string[] gdpr = All(o, "Canvas/GDPR/PanelGDPR"), tutorial = All(o, "Canvas/PopupTutorial/PanelTutorial");
		// 0.1 s in, the panel is still growing, so its scale lies strictly between 0 and 1.
		Assert.InRange(Num(gdpr[0], "scale"), 0.01f, 0.99f);
		Assert.Contains("active=True pos=(0,0) scale=1 ", gdpr[1]);
		Assert.Contains("active=False", gdpr[2]);
		Assert.Matches("OpenURL http://\\S+/privacy-policy/", o);
		Assert.Contains("active=True pos=(0,0)", tutorial[0]);
		// A closed tutorial is moved off screen to (3000,0) as well as deactivated.
		Assert.Contains("active=False pos=(3000,0)", tutorial[1]);
		// The second run reuses the same data folder, so both first-run popups were marked seen
		// and stay hidden.
		string again = Play.Run("WordMain", "wait 0.5;dump PanelGDPR;wait 5.5;send WordMain GoConnect;wait 4;dump PanelTutorial", data);
		Assert.Contains("active=False", Play.Line(again, "Canvas/GDPR/PanelGDPR"));
		Assert.Contains("active=False", Play.Line(again, "Canvas/PopupTutorial/PanelTutorial"));
	}

	[Fact]
	public void MusicCrossfadesChangesSetsEachBarAndFollowsZoneAndCombat()
	{
		// After a round trip to MainScene, whose leaving clears the game's timers, the music engine's own run on.
		string o = Play.Run("WordMain", Connect + "click BtnBack;wait 6;dump Canary;send Canary PlayMapMusic;wait 1.5;dump Canary;wait 3;dump Canary;wait 3;"
			+ "send Canary PlayBGMusic 1;wait 0.1;dump Canary;send Canary SwitchToCombat;wait 4;dump Canary");
		string[] c = All(o, "Canary");
		// Reads which SetN_Ruby clip is playing in a dump. The set must differ between the first
		// and third dumps.
		string Set(string line) => Regex.Match(line, "clip=(Set\\d)_Ruby volume=[\\d.]+ playing=True").Groups[1].Value;
		Assert.Contains("clip=Main_music volume=1 playing=True", c[0]);
		// Both rendered tracks play halfway through the crossfade, then only the map music.
		Assert.Matches("clip=Overworld\\d volume=0.5 playing=True.* clip=Main_music volume=0.5 playing=True", c[1]);
		Assert.Matches("clip=Overworld\\d volume=1 playing=True", c[2]);
		Assert.Contains("clip=Main_music volume=0 playing=False", c[2]);
		Assert.NotEqual(Set(c[0]), Set(c[2]));
		Assert.Contains("clip=BG_Z1 volume=1 playing=True", c[3]);
		// Combat: the rendered and ambient tracks fade out in 3 s, Obsidian rises over 20 s.
		Assert.Matches("clip=Overworld\\d volume=0 .* clip=BG_Z1 volume=0 ", c[4]);
		// Cuts the line at _Obsidian so Num reads that track's volume, not the first volume in the
		// line. At 4 s into a 20 s rise it is about 4/20 = 0.2.
		Assert.InRange(Num(c[4].Substring(c[4].IndexOf("_Obsidian")), "volume"), 0.1f, 0.3f);
	}

	[Fact]
	public void NoNetworkPanelShowsOnlyWhileOffline()
	{
		string o = Play.Run("WordMain", "wait 6;dump PanelNoNet;net off;wait 0.2;dump PanelNoNet;net on;wait 0.2;dump PanelNoNet");
		// The panel follows the network state both ways, with 0.2 s given for each change to be
		// seen.
		Assert.Equal(new[] { "False", "True", "False" }, All(o, "Canvas/NoNetAlert/PanelNoNet").Select(l => Regex.Match(l, "active=(\\w+)").Groups[1].Value));
	}

	[Fact]
	public void ButtonsBounceAndSoundByTypeAndTheMenuSlidesBackToItsStartPosition()
	{
		// BtnStats is dumped 0.2 s after its click, mid-bounce. The close and music buttons are
		// dumped 0.05 s after theirs. HideMenu and ShowHeaderAndFooter each get 1 s to finish
		// sliding.
		string o = Play.Run("WordMain", "wait 6;click BtnStats;wait 0.2;dump BtnStats;dump Canary;wait 2;click BtnHomeStats;wait 0.05;dump Canary;wait 3;"
			+ "click BtnMusic;wait 0.05;dump BtnMusic;dump Canary;send WordMain HideMenu;wait 1;dump Menu;send WordMain ShowHeaderAndFooter;wait 1;dump Menu");
		// Splitting on the Canary dump header puts the three Canary dumps at indexes 1, 2 and 3,
		// in click order.
		string[] sounds = o.Split("\nCanary active="), menu = All(o, "Canvas/Menu");
		// A bouncing button is still shrunk 0.2 s after its click.
		Assert.InRange(Num(Play.Line(o, "Canvas/Menu/BtnStats"), "scale"), 0.9f, 0.99f);
		Assert.Contains("clip=Button_click volume=1 playing=True", sounds[1]);
		Assert.Contains("clip=Button_close volume=1 playing=True", sounds[2]);
		// A plain click button sounds without bouncing.
		Assert.Contains("clip=Button_click volume=1 playing=True", sounds[3]);
		Assert.Contains("scale=1 ", Play.Line(o, "Canvas/Setting/PanelSetting/BtnMusic"));
		// Hidden, the menu sits at y -1350 and is fully transparent; shown again, it is back at y
		// -850 and opaque.
		Assert.Contains("pos=(0,-1350) scale=1 rotZ=0 size=(100,100) alpha=0", menu[0]);
		Assert.Contains("pos=(0,-850) scale=1 rotZ=0 size=(100,100) alpha=1", menu[1]);
	}

	[Fact]
	public void SmallPartsDoWhatTheirCodeSays()
	{
		// The run starts from Splash and waits 6 s before the usual path into the game. It then
		// drives SnapDots, WordTab, world select, Move, ExtraWord coins and a transition without a
		// scene change, then fades back to WordMain.
		string o = Play.Run("Splash", "wait 6;" + Connect + "send SnapDots SetActiveUI 1;send WordTab SetColorAndIcon 2;send ConnectGame SelectWorld 3;send ConnectGame Move 3;dump MoveItem(Clone);wait 0.3;dump ObjectMove;"
			+ "wait 1;send ExtraWord CollectCoin;wait 3;dump ScreenGame;dump PanelTutorial;dump TextCoin;send Transition TransitionWithoutChangingSceneDelay 2;wait 1;dump Memory;wait 1.5;send ConnectGame Fade WordMain;wait 2");
		string items = "Canvas/ScreenGame/ObjectMove/MoveFrom/MoveItem(Clone)";
		Assert.Equal(1 + 2 + 3, All(o, items).Length);
		// A copy starts on the start object.
		Assert.Contains("pos=(0,0)", All(o, items)[0]);
		// Three of the dumped copies have reached (0,1400).
		Assert.Equal(3, All(o, items).Count(l => l.Contains("pos=(0,1400)")));
		// SetActiveUI 1 enlarges dot 1 to 1.4 with a white Dot1 sprite, and greys the other dots
		// with Dot0.
		Assert.Matches("scale=1.4 rotZ=0 .* sprite=Dot1 color=RGBA\\(1.000, 1.000, 1.000, 1.000\\)", o);
		Assert.Contains("sprite=Dot0 color=RGBA(0.500, 0.500, 0.500, 1.000)", o);
		// SetColorAndIcon 2 tints the tab itself and gives its icon world 2's sprite.
		Assert.Contains("sprite=- color=RGBA(0.300, 0.500, 0.900, 1.000)", Play.Line(o, "Canvas/ScreenGame/WordTab"));
		Assert.Contains("sprite=IconWorld2", Play.Line(o, "Canvas/ScreenGame/WordTab/WordTabIcon"));
		Assert.Contains("sprite=IconWorld3", Play.Line(o, "Canvas/ScreenGame/LevelSelect/LevelSelectIcon"));
		// SelectWorld 3 shows world 3's icon and its name, Ocean.
		Assert.EndsWith("text=\"Ocean\"", Play.Line(o, "Canvas/ScreenGame/LevelSelect/TextLevelSelect"));
		Assert.EndsWith("text=\"How to play\"", Play.Line(o, "Canvas/PopupTutorial/PanelTutorial/TextTutorialTitle"));
		// CollectCoin on the extra word adds 10 coins to the header.
		Assert.EndsWith("text=\"10\"", Play.Line(o, "Canvas/Header/HeaderCoin/TextCoin"));
		// Covered for 2 s without a scene change, then the fade goes back to WordMain.
		Assert.Matches("Transitioner: covering\n(.|\n)*Memory active(.|\n)*Transitioner: uncovering(.|\n)*scene WordMain", o);
	}

	[Fact]
	public void TextEffectsOutlineInNineCopiesAndShadeByHeight()
	{
		// The engine is built by hand here, not through Play.Run, so the Text components' meshes
		// can be read as UIVertex lists.
		Play.Fresh();
		Host.Start();
		EngineHost.LoadScene("WordMain");
		EngineHost.Run(6f);
		Host.Command("send WordMain GoConnect");
		EngineHost.Run(3f);
		List<UIVertex> outline = Host.Find("TextOutline").GetComponent<Text>().mesh;
		List<UIVertex> gradient = Host.Find("TextGradient").GetComponent<Text>().mesh;
		// "Letter": 6 quads of 6 stream vertices; eight shifted copies, the plain text drawn last.
		Assert.Equal(9 * 36, outline.Count);
		Assert.All(outline.Skip(8 * 36), v => Assert.Equal(new Color32(255, 255, 255, 255), v.color));
		// The eight shifted copies are drawn in black, so their red channel is 0.
		Assert.All(outline.Take(8 * 36), v => Assert.Equal(0, v.color.r));
		// Each copy's offset is its first vertex minus the first vertex of the plain text drawn
		// last.
		Vector3[] shifts = Enumerable.Range(0, 8).Select(i => outline[i * 36].position - outline[8 * 36].position).ToArray();
		// After rounding, the eight offsets are all different directions.
		Assert.Equal(8, shifts.Select(d => (Mathf.RoundToInt(d.x), Mathf.RoundToInt(d.y))).Distinct().Count());
		// Every copy lies 2 units from the text.
		Assert.All(shifts, d => Assert.InRange(d.magnitude, 1.99f, 2.01f));
		float bottom = gradient.Min(v => v.position.y);
		// Only the lowest vertices get the bottom colour (255,120,0). Every vertex above them gets
		// the top colour (255,220,80).
		Assert.All(gradient, v => Assert.Equal(v.position.y == bottom ? new Color32(255, 120, 0, 255) : new Color32(255, 220, 80, 255), v.color));
		// As dump shows them; the scroll content, in the same scene: its height is the list's plus 150, its width kept.
		StringWriter dump = new StringWriter();
		// Dump output is written to the console, so it is sent to a StringWriter that the
		// assertions can read.
		System.Console.SetOut(dump);
		foreach (string name in new[] { "TextOutline", "TextGradient", "ScrollContent" }) Host.Command("dump " + name);
		Assert.Contains("mesh=324 first=RGBA(0, 0, 0, 128) last=RGBA(255, 255, 255, 255) ", dump.ToString());
		Assert.Contains("bottom=RGBA(255, 120, 0, 255) top=RGBA(255, 220, 80, 255) ", dump.ToString());
		Assert.Contains("size=(900,1350)", Play.Line(dump.ToString(), "Canvas/ScreenGame/ScrollList/ScrollContent"));
	}

	[Fact]
	public void LeanTweenSamplesRunPauseAndResume()
	{
		// In the LeanTween samples scene, keys A and D resume paused tweens, and TestingDescr
		// starts and checks a tween by its descriptor. The scene then switches to
		// LeanTweenMaxTweens.
		string o = Play.Run("LeanTweenSamples", "wait 3;dump;key A;wait 1;dump TestingIssue;key D;wait 1;dump TestingIssue;send TestingDescr startTween;wait 0.5;"
			+ "send TestingDescr checkTweenDescr;wait 3;dump Issue2Go;scene LeanTweenMaxTweens;wait 3");
		string[] issue = All(o, "TestingIssue"), issue2 = All(o, "Issue2Go");
		Assert.Contains("scale=5.6", Play.Line(o, "Testing243/Cube1"));
		Assert.Contains("pos=(5,0)", Play.Line(o, "Testing246"));
		Assert.Contains("update:RGBA(0.000, 1.000, 0.000, 1.000) obj:2", o);
		// Both moves start paused; A resumes the one out to 100, D the one back to 0.
		Assert.Equal(0f, Num(issue[0], "pos"));
		// One second after A, the move toward 100 is partway, between 30 and 70.
		Assert.InRange(Num(issue[1], "pos"), 30f, 70f);
		// One second after D, the move back toward 0 has passed below where A left it but not
		// reached 0.
		Assert.InRange(Num(issue[2], "pos"), 1f, Num(issue[1], "pos") - 1f);
		Assert.Contains("paused:False", o);
		Assert.Contains("isTweening:True", o);
		// Issue2: jumped halfway and paused, then resumed after 5 s.
		Assert.Contains("pos=(100,50)", issue2[0]);
		Assert.InRange(Num(issue2[1], "pos"), 1f, 99f);
		// Exactly twenty tween-finish lines with time 0 must be logged over the whole run.
		Assert.Equal(20, Regex.Matches(o, "finishes Time:0").Count);
	}
}
