/*
 * Drives the game through its start-up and main-menu scenes with scripted command strings and
 * checks the text each run prints. Each test picks a data folder, optionally seeding its
 * preferences JSON, and hands Play.Run a scene name plus a semicolon-separated script of waits,
 * clicks, sends and dumps. It then finds dump lines by hierarchy path with All and Play.Line and
 * asserts on fields such as pos=, scale=, text=, active= and sprite=. Several tests run twice on
 * one folder or server file, so the second run sees what the first saved. Environment variables
 * are process-wide, so the tests that set them put them back in finally blocks.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>Start-up to the leaderboard, each started as a user starts it: the example and its commands.</summary>
public class MenuTests
{
	/// <summary>
	/// Menu is the dump-path prefix of the main-menu buttons. Setting is a script prefix: it waits
	/// 6 s after the scene starts, taps BtnSetting and waits 3 s for the panel, so later clicks in
	/// the script reach settings buttons.
	/// </summary>
	const string Menu = "Canvas/Screens/ScreenMain/Buttons/", Setting = "wait 6;click BtnSetting;wait 3;";
	/// <summary>
	/// Matched verbatim against dump lines, so it must follow the stub Color's RGBA text with three
	/// decimals per channel.
	/// </summary>
	const string Green = "color=RGBA(0.761, 0.914, 0.286, 1.000)";

	/// <summary>A data folder whose preferences start as given.</summary>
	static string Data(string prefs)
	{
		string data = Play.Folder();
		File.WriteAllText(Path.Combine(data, "playerprefs.json"), prefs);
		return data;
	}

	/// <summary>
	/// Returns the text between text=" and the next quote, so a line holding text="Loading.." gives
	/// Loading..; a line without text=" throws IndexOutOfRangeException, and text containing a
	/// quote is cut short.
	/// </summary>
	static string Text(string line) => line.Split("text=\"")[1].Split('"')[0];

	/// <summary>
	/// Assertions search this raw JSON for fragments such as "endconnect":1 rather than parsing it,
	/// so they depend on the serializer writing no spaces.
	/// </summary>
	static string Prefs(string data) => File.ReadAllText(Path.Combine(data, "playerprefs.json"));

	/// <summary>
	/// Takes the first two numbers inside pos=( and parses them with the invariant culture, so a
	/// comma-decimal locale cannot break them; pos=(-380,83) gives (-380, 83).
	/// </summary>
	static (float x, float y) Pos(string line)
	{
		string[] xy = line.Split("pos=(")[1].Split(')')[0].Split(',');
		return (float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
	}

	[Fact]
	public void StartUpCoversThePoolLoadAndSetsUpOnce()
	{
		// The first dump, at 0.017 s (one 1/60 s frame), catches the cover fully opaque, and half
		// a second later it has faded out. Splash is then loaded again mid-run to see what
		// survives the reload.
		string o = Play.Run("Splash", "wait 0.017;dump Transitioner;wait 0.5;dump Transitioner;scene Splash;wait 0.5;dump");
		string[] cover = All(o, "Transitioner/Cover");
		Assert.Contains("alpha=1", cover[0]);
		Assert.Contains("alpha=0", cover[1]);
		// Kept across the scene load, and the second scene's KJAppStart makes no second one; its pool refills.
		Assert.Equal(3, cover.Length);
		// Counting only after the last "scene Splash" line limits the count to the dump taken
		// after the reload.
		Assert.Equal(5, All(o.Substring(o.LastIndexOf("scene Splash")), "PoolItem(Clone)").Length);
		// The core's settings, read in this process after its own start-up.
		Play.Fresh();
		// Starting the host, loading Splash and stepping one frame runs start-up inside this
		// process, so its static settings can be read directly instead of from printed output.
		Host.Start();
		EngineHost.LoadScene("Splash");
		EngineHost.Step();
		// The stub defaults are -1 and -2 for the frame rate and sleep timeout, so 60 and -1 can
		// only come from the start-up code having run.
		Assert.Equal((60, -1, true), (Application.targetFrameRate, Screen.sleepTimeout, KJSingleton<KJDebug>.HasBeenInitialized));
	}

	[Fact]
	public void SplashCountsItsDotsThenOpensTheMenuAfterFiveSeconds()
	{
		// Dumps fall at 0.6, 0.8, 1.1 and 4.9 s. The last still shows three dots, and the final
		// 0.2 s wait takes the run to 5.1 s, past the five-second switch.
		string o = Play.Run("Splash", "wait 0.6;dump Loading;wait 0.2;dump Loading;wait 0.3;dump Loading;wait 3.8;dump Loading;wait 0.2");
		Assert.Equal(new[] { "Loading.", "Loading..", "Loading...", "Loading..." }, All(o, "Canvas/Loading").Select(Text));
		// The menu scene must be logged after the 4.9 s dump, so it cannot open early.
		Assert.True(o.IndexOf("scene WordMain") > o.LastIndexOf("Canvas/Loading"));
	}

	[Fact]
	public void MainMenuSlidesInPlaysMusicAndRunsAFinishedModesStarOnce()
	{
		// endconnect set to 1 marks the connect mode as finished, and that is what gives
		// BtnConnect a star.
		string data = Data("{\"endconnect\":1}");
		// Dumps at 0.5 s (title still at scale 0), 1.2 s (buttons mid-slide: BtnHidden has left x
		// = -2000 while BtnCrossword has not) and 8 s (all settled).
		string o = Play.Run("WordMain", "wait 0.5;dump Title;wait 0.7;dump Buttons;wait 6.8;dump Screens;dump Canary", data);
		Assert.Contains("scale=0", Play.Line(o, "Canvas/Screens/ScreenMain/Title"));
		Assert.DoesNotContain("pos=(-2000,", All(o, Menu + "BtnHidden")[0]);
		Assert.Contains("pos=(-2000,", All(o, Menu + "BtnCrossword")[0]);
		// Index 1 is the 8 s dump; the four buttons end 200 apart, from y = 300 down to -300.
		Assert.Equal(new[] { "(0,300)", "(0,100)", "(0,-100)", "(0,-300)" }, new[] { "BtnHidden", "BtnConnect", "BtnSearch", "BtnCrossword" }.Select(b => All(o, Menu + b)[1].Split("pos=")[1].Split(' ')[0]));
		Assert.Contains("scale=1", All(o, "Canvas/Screens/ScreenMain/Title")[1]);
		Assert.Contains("scale=1", Play.Line(o, "Canvas/Screens/ScreenMain/BtnDailyReward"));
		Assert.Contains("clip=Main_music volume=1 playing=True", Play.Line(o, "Canary"));
		Assert.Contains("text=\"0/500\"", Play.Line(o, Menu + "BtnConnect/LevelConnect"));
		Assert.Contains("text=\"Soon!\"", Play.Line(o, Menu + "BtnSearch/LevelSearch"));
		// The finished mode's star flies in once (RunStar), then is simply shown.
		Assert.Contains("active=True", Play.Line(o, Menu + "BtnConnect/StarHome(Clone)"));
		Assert.Contains("active=False", Play.Line(o, Menu + "BtnConnect/StarConnect"));
		// A second run on the same folder shows the star directly and creates no flying clone, so
		// the first run must have recorded the fly-in in that folder.
		o = Play.Run("WordMain", "wait 8;dump Buttons", data);
		Assert.Contains("active=True", Play.Line(o, Menu + "BtnConnect/StarConnect"));
		Assert.DoesNotContain("StarHome", o);
	}

	[Fact]
	public void ModesAreReachedAndLeftEveryWay()
	{
		string data = Play.Folder();
		// Each mode is entered by a button and left a different way: Transition GoHome, BtnBack,
		// or the ProfileManager end-mode messages. The waits of 8 to 9 s let each scene load and
		// settle before the next step.
		string o = Play.Run("WordMain", "wait 6;click BtnConnect;wait 1.5;dump Menu;dump HeaderCoin;wait 8;send Transition GoHome;wait 9;"
			+ "click BtnHidden;wait 5;click BtnBack;wait 6;click BtnConnect;wait 8;send ProfileManager EndConnectMode;wait 9;"
			+ "click BtnHidden;wait 5;send ProfileManager EndHiddenMode;wait 3;dump", data);
		// Only 1.5 s after tapping BtnConnect, the menu is already below y = -900 and the coin
		// counter sits at (-380, 83).
		Assert.True(Pos(Play.Line(o, "Canvas/Menu")).y < -900f);
		Assert.Contains("pos=(-380,83", Play.Line(o, "Canvas/Header/HeaderCoin"));
		// Scene names are the lines that start with "scene ", with those six characters removed.
		// The expected list alternates WordMain with each mode entered.
		string[] scenes = o.Split('\n').Where(l => l.StartsWith("scene ")).Select(l => l.Substring(6)).ToArray();
		Assert.Equal(new[] { "WordMain", "MainScene", "WordMain", "WordHidden", "WordMain", "MainScene", "WordMain", "WordHidden", "WordMain" }, scenes);
		// The end-mode sends are what set endconnect and endhidden in the saved preferences.
		Assert.Contains("\"endconnect\":1", Prefs(data));
		Assert.Contains("\"endhidden\":1", Prefs(data));
		// Each return to WordMain drops the scene's copy of the profile manager; the kept one stays alone.
		Assert.Single(All(o, "ProfileManager"));
	}

	[Fact]
	public void StatsSlideInFillTheBarsAndGoHome()
	{
		// Seeding levelHidden at 500 and levelConnect at 250 out of 500 should give one full bar
		// and one half-full bar.
		string o = Play.Run("WordMain", "wait 6;click BtnStats;wait 1.5;dump PanelStats;dump BtnCrossword;wait 3;dump PanelStats;click BtnHomeStats;wait 3;dump PanelStats;dump BtnCrossword",
			Data("{\"levelHidden\":500,\"levelConnect\":250}"));
		string[] panel = All(o, "Canvas/Stats/PanelStats"), crossword = All(o, Menu + "BtnCrossword");
		const string bars = "Canvas/Stats/PanelStats/Bar";
		// At 1.5 s the panel is still sliding, so its x lies strictly inside the 0 to 2000 range.
		Assert.InRange(Pos(panel[0]).x, 1f, 1999f);
		Assert.Contains("pos=(-2000,", crossword[0]);
		Assert.Contains("pos=(0,0)", panel[1]);
		// 250/500 gives fill 0.5; only the full Hidden bar shows its star at scale 1.
		Assert.Contains("fill=0.5", All(o, bars + "Connect/BarConnectFill")[1]);
		Assert.Contains("text=\"250/500\"", All(o, bars + "Connect/BarConnectText")[1]);
		Assert.Contains("fill=1", All(o, bars + "Hidden/BarHiddenFill")[1]);
		Assert.Contains("scale=1", All(o, bars + "Hidden/BarHiddenStar")[1]);
		Assert.Contains("scale=0", All(o, bars + "Connect/BarConnectStar")[1]);
		// After BtnHomeStats the panel is back at x = 2000 and BtnCrossword back in its menu slot
		// at (0,-300).
		Assert.Contains("pos=(2000,0)", panel[2]);
		Assert.Contains("pos=(0,-300)", crossword[1]);
	}

	[Fact]
	public void SettingsSlideInIgnoringTapsDuringTheSlide()
	{
		// The BtnStats taps come 0.5 s into the settings slide-in and 0.3 s into its slide-out.
		// Both must be ignored, so the stats panel never leaves x = 2000.
		string o = Play.Run("WordMain", "wait 6;click BtnSetting;wait 0.5;click BtnStats;wait 3;dump PanelSetting;dump BtnCrossword;"
			+ "click BtnHomeSetting;wait 0.3;click BtnStats;wait 3;dump PanelSetting;dump BtnCrossword;dump PanelStats");
		string[] panel = All(o, "Canvas/Setting/PanelSetting");
		Assert.Contains("pos=(0,0)", panel[0]);
		Assert.Contains("pos=(-2000,", All(o, Menu + "BtnCrossword")[0]);
		Assert.Contains("pos=(2000,0)", panel[1]);
		Assert.Contains("pos=(0,-300)", All(o, Menu + "BtnCrossword")[1]);
		Assert.Contains("pos=(2000,0)", Play.Line(o, "Canvas/Stats/PanelStats"));
	}

	[Fact]
	public void MusicToggleMutesResumesAndIsKept()
	{
		string data = Play.Folder();
		// Three taps (off, on, off): the last is never dumped, but it leaves music saved as off
		// for the second run.
		string o = Play.Run("WordMain", Setting + "click BtnMusic;wait 1.5;dump BtnMusic;dump Canary;click BtnMusic;wait 1.5;dump BtnMusic;dump Canary;click BtnMusic", data);
		string[] music = All(o, "Canvas/Setting/PanelSetting/BtnMusic"), canary = All(o, "Canary");
		Assert.Contains("sprite=music_off", music[0]);
		Assert.Contains("clip=Main_music volume=0", canary[0]);
		// Volume 0 alone does not settle it, so the dump must also not show the music playing at
		// full volume.
		Assert.DoesNotContain("volume=1 playing=True", canary[0]);
		Assert.Contains("sprite=music_on", music[1]);
		Assert.Contains("clip=Main_music volume=1 playing=True", canary[1]);
		// Saved off: the next start mutes Main_music, and a tap brings it back.
		o = Play.Run("WordMain", Setting + "dump BtnMusic;dump Canary;click BtnMusic;wait 1.5;dump Canary", data);
		canary = All(o, "Canary");
		Assert.Contains("sprite=music_off", Play.Line(o, "Canvas/Setting/PanelSetting/BtnMusic"));
		Assert.DoesNotContain("volume=1 playing=True", canary[0]);
		Assert.Contains("clip=Main_music volume=1 playing=True", canary[1]);
	}

	[Fact]
	public void SoundToggleStopsEffectsAndIsSaved()
	{
		string data = Play.Folder();
		// BtnEmail is tapped before and after sound is turned off only to set off an effect; 0.1 s
		// later each dump shows whether any effect source is playing.
		string o = Play.Run("WordMain", Setting + "click BtnEmail;wait 0.1;dump Canary;click BtnSound;wait 1.5;click BtnEmail;wait 0.1;dump Canary;dump BtnSound", data);
		// Counts the Canary effect-source lines with playing=True in one dump.
		int Playing(string dump) => dump.Split('\n').Count(l => l.StartsWith("Canary/Sound Effect Source") && l.Contains("playing=True"));
		// Splitting on the Canary header puts each Canary dump in its own piece: index 1 is before
		// the toggle and index 2 after it; index 0 is everything before the first dump.
		string[] dumps = o.Split("\nCanary active=");
		Assert.True(Playing(dumps[1]) > 0);
		Assert.Equal(0, Playing(dumps[2]));
		Assert.Contains("sprite=sound_off", Play.Line(o, "Canvas/Setting/PanelSetting/BtnSound"));
		// tSound 0 is the saved off state that the next start reads.
		Assert.Contains("\"tSound\":0", Prefs(data));
	}

	[Fact]
	public void NotificationsAreScheduledOnceADayAndCancelledByTheToggle()
	{
		string data = Play.Folder();
		// Opening settings already schedules four notifications, each taken from the second word
		// of a " scheduled for " line; the BtnNotification tap then cancels them all.
		string o = Play.Run("WordMain", Setting + "click BtnNotification;wait 0.1;dump BtnNotification", data);
		Assert.Equal(new[] { "1440", "10080", "20160", "43200" }, o.Split('\n').Where(l => l.Contains(" scheduled for ")).Select(l => l.Split(' ')[1]));
		Assert.Contains("Analytics event: login", o);
		Assert.Contains("All notifications cancelled", o);
		Assert.Contains("sprite=notification_off", Play.Line(o, "Canvas/Setting/PanelSetting/BtnNotification"));
		// A second run on the same folder logs the login again but schedules nothing.
		o = Play.Run("WordMain", "wait 2", data);
		Assert.Contains("Analytics event: login", o);
		Assert.DoesNotContain(" scheduled for ", o);
		// On a later day, turned off: what the notifier schedules is cancelled by the saved "off".
		o = Play.Run("WordMain", "wait 2", Data("{\"Nnofi\":\"0\",\"tNotification\":0}"));
		// o is passed as the failure message, so a failing run prints its whole output.
		Assert.True(o.IndexOf("All notifications cancelled") > o.LastIndexOf(" scheduled for "), o);
	}

	[Fact]
	public void FeedbackOpensAMail()
	{
		string o = Play.Run("WordMain", Setting + "click BtnEmail;wait 0.1");
		Assert.Matches("OpenURL mailto:support@wordgame.example\\?subject=\\S+Feedback\n", o);
	}

	[Fact]
	public void FacebookLoginRestoresThePlayerFromTheServerAndLogsOut()
	{
		// Nothing writes players.json before the runs, so the first logins meet an empty server.
		// The seeded folder holds the player that a later device should get back.
		string server = Path.Combine(Play.Folder(), "players.json"), data = Data("{\"levelHidden\":7,\"levelConnect\":12,\"n_coin\":345,\"n_totalLevel\":21,\"LastUnlockedLevel\":3}");
		// A marker save file; the second device's folder must end up with the same text, so it has
		// to pass through the server.
		File.WriteAllText(Path.Combine(data, "SaveData.txt"), "hidden-save");
		string login = Setting + "click BtnFacebook;wait 2;dump FacebookLabel;";
		// Offline, the empty answer makes the script throw: logged, and the session goes on.
		string offline = Play.Run("WordMain", "net off;" + login, Play.Folder(), server);
		Assert.Contains("IndexOutOfRangeException", offline);
		Assert.NotEmpty(Play.Line(offline, "Canvas/Setting/PanelSetting/BtnFacebook/FacebookLabel"));
		// Online with the seeded folder, the login succeeds and the label turns to Logout; this
		// run is what puts the player on the server.
		Assert.Contains("text=\"Logout\"", Play.Line(Play.Run("WordMain", login, data, server), "Canvas/Setting/PanelSetting/BtnFacebook/FacebookLabel"));
		// Another device: a fresh data folder, the same player on the server.
		data = Play.Folder();
		// On the new folder: log in, dump the restored header and buttons, tap again to log out,
		// then log in once more. Settings are already open by then, so the Setting prefix is cut
		// from the second login.
		string o = Play.Run("WordMain", login + "dump Header;dump Buttons;click BtnFacebook;wait 1;dump FacebookLabel;" + login.Substring(Setting.Length), data, server);
		Assert.Contains("text=\"345\"", Play.Line(o, "Canvas/Header/HeaderCoin/TextCoin"));
		Assert.Contains("text=\"21\"", Play.Line(o, "Canvas/Header/HeaderStar/TextTotalStar"));
		Assert.Contains("text=\"7/500\"", Play.Line(o, Menu + "BtnHidden/LevelHidden"));
		Assert.Contains("text=\"12/500\"", Play.Line(o, Menu + "BtnConnect/LevelConnect"));
		// The marker written to the first folder now sits in the fresh one.
		Assert.Equal("hidden-save", File.ReadAllText(Path.Combine(data, "SaveData.txt")));
		Assert.Contains("\"LastUnlockedLevel\":3", Prefs(data));
		// A second tap logs out, so a third logs in again.
		string[] label = All(o, "Canvas/Setting/PanelSetting/BtnFacebook/FacebookLabel");
		Assert.Equal(("Logout", "Save Data With Facebook", "Logout"), (Text(label[0]), Text(label[1]), Text(label[2])));
	}

	[Fact]
	public void SavingPostsThePlayerToTheServer()
	{
		string server = Path.Combine(Play.Folder(), "players.json");
		Play.Run("WordMain", Setting + "click BtnFacebook;wait 2;click BtnShop;wait 1;click ItemVideo;wait 5",
			Data("{\"levelHidden\":3,\"levelConnect\":4,\"n_totalLevel\":9,\"LastUnlockedLevel\":2,\"LastUnlockedWorld\":1}"), server);
		// The player is stored under the key 1001, with every field as a string, so strings are
		// compared.
		JsonElement me = JsonDocument.Parse(File.ReadAllText(server)).RootElement.GetProperty("1001");
		string Field(string name) => me.GetProperty(name).GetString();
		// dataWordConnect joins the seeded LastUnlockedLevel 2 and LastUnlockedWorld 1 with a
		// third value, 0, separated by semicolons.
		Assert.Equal(("40", "9", "3", "4", "2;1;0"), (Field("coin"), Field("score"), Field("levelHidden"), Field("levelConnect"), Field("dataWordConnect")));
	}

	[Fact]
	public void LeaderBoardShowsFacebookThenRanksAndFriends()
	{
		string server = Path.Combine(Play.Folder(), "players.json");
		// Seeds 100 players, p0 to p99, whose scores 100 to 199 are stored as strings, so P99 with
		// 199 should rank first.
		File.WriteAllText(server, JsonSerializer.Serialize(Enumerable.Range(0, 100).ToDictionary(i => "p" + i, i => new { name = "P" + i, score = (100 + i).ToString(), facebookID = "p" + i })));
		// The friend list is set through this process-wide variable, so it is cleared in finally
		// and later tests see no friends.
		Environment.SetEnvironmentVariable("WORDGAME_FB_FRIENDS", "p50");
		string o;
		try
		{
			// The first BtnFriend tap comes while signed out; BtnLeaderBoardLogin then signs in
			// before the global and friend lists are dumped.
			o = Play.Run("WordMain", "wait 6;click BtnLeaderBoard;wait 1;dump PanelLeaderBoard;click BtnFriend;wait 1;click BtnLeaderBoardLogin;wait 3;dump ContentGlobal;click BtnFriend;wait 3;dump ContentFriend",
				Data("{\"n_totalLevel\":5}"), server);
		}
		finally
		{
			Environment.SetEnvironmentVariable("WORDGAME_FB_FRIENDS", null);
		}
		const string board = "Canvas/LeaderBoard/PanelLeaderBoard/";
		// Friends asked for while signed out: the script's exception is logged and the session goes on.
		Assert.Contains("KeyNotFoundException", o);
		Assert.Contains("active=True", Play.Line(o, board + "ViewFacebook"));
		Assert.Contains("active=False", Play.Line(o, board + "ViewGlobal"));
		// 100 best from the server, then the player's own rank appended in green.
		string Row(string view, string part, int i) => Text(All(o, board + view + "/RowLeaderBoard(Clone)" + part)[i]);
		string global = "ViewGlobal/ContentGlobal", friend = "ViewFriend/ContentFriend";
		// 100 server rows plus the player's own row make 101, and with n_totalLevel 5 the player
		// is ranked 101st.
		Assert.Equal(101, All(o, board + global + "/RowLeaderBoard(Clone)").Length);
		Assert.Equal(("1", "P99", "199"), (Row(global, "/Rank", 0), Row(global, "/Name", 0), Row(global, "/Score", 0)));
		Assert.Equal(("101", "Player One", "5"), (Row(global, "/Rank", 100), Row(global, "/Name", 100), Row(global, "/Score", 100)));
		Assert.Contains(Green, All(o, board + global + "/RowLeaderBoard(Clone)")[100]);
		// The player's row must carry a picture other than the default sprite named avatar; the
		// trailing space stops the check from matching longer sprite names.
		Assert.DoesNotContain("sprite=avatar ", All(o, board + global + "/RowLeaderBoard(Clone)/Avatar")[100]);
		// Friends: the friend, then the player in green.
		Assert.Equal(("P50", "Player One"), (Row(friend, "/Name", 0), Row(friend, "/Name", 1)));
		Assert.Contains(Green, All(o, board + friend + "/RowLeaderBoard(Clone)")[1]);
		// Players of three runs on one server file keep pictures that a fourth run still loads.
		server = Path.Combine(Play.Folder(), "players.json");
		// Any preset picture variable is saved and cleared for the loop, then restored in finally.
		string picture = Environment.GetEnvironmentVariable("WORDGAME_FB_PICTURE");
		Environment.SetEnvironmentVariable("WORDGAME_FB_PICTURE", null);
		try
		{
			foreach (string id in new[] { "7001", "7002", "7003", "7004" })
			{
				Environment.SetEnvironmentVariable("WORDGAME_FB_ID", id);
				// Each pass logs a different id into the same server file, so the file grows by
				// one player per run.
				o = Play.Run("WordMain", Setting + "click BtnFacebook;wait 2;click BtnHomeSetting;wait 3;click BtnLeaderBoard;wait 3;dump ContentGlobal", null, server);
			}
		}
		finally
		{
			Environment.SetEnvironmentVariable("WORDGAME_FB_ID", null);
			Environment.SetEnvironmentVariable("WORDGAME_FB_PICTURE", picture);
		}
		// Only the last run's dump is checked: four rows, one per login, none with the default
		// avatar.
		string[] avatars = All(o, board + "ViewGlobal/ContentGlobal/RowLeaderBoard(Clone)/Avatar");
		Assert.Equal(4, avatars.Length);
		Assert.All(avatars, a => Assert.DoesNotContain("sprite=avatar ", a));
	}
}
