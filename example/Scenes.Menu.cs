// The host's part for the main menu: the scene WordMain (menu, header, stats, settings, leaderboard,
// shop, popups and the managers kept across scenes) and the prefabs its scripts instantiate.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Host
{
	/// <summary>
	/// Builds three prefabs once (leaderboard row, flying star and shop coin), then registers the
	/// WordMain builder, whose objects exist only when that lambda runs.
	/// </summary>
	static void RegisterMenu()
	{
		// Private serialized fields (declared on the script or its base), as the inspector sets them.
		void Set(object o, string field, object v)
		{
			// Walks from the runtime type up through its bases with DeclaredOnly, because GetField
			// on a derived type never returns a base class's private field; the most derived match
			// wins, and if no type declares the name nothing is set and no error is raised.
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(o, v); return; }
			}
		}
		GameObject At(GameObject g, float x, float y) { g.transform.localPosition = new Vector3(x, y, 0f); return g; }
		// A button whose persistent OnClick entry calls the action, bouncing with a sound as the menu's buttons do.
		Button Tap(string name, Transform parent, UnityAction action, float x = 0f, float y = 0f, NAnimationButton.SoundType sound = NAnimationButton.SoundType.ButtonClick)
		{
			Button b = Btn(name, parent);
			b.GetComponent<Image>().sprite = Blank(name);
			// A null action adds no listener, for buttons whose handler is attached only after a
			// component is added to them.
			if (action != null) b.onClick.AddListener(action);
			b.gameObject.AddComponent<NAnimationButton>().soundType = sound;
			At(b.gameObject, x, y);
			return b;
		}
		// A popup (NPopup or NPopupLeaderBoard) with its panel, hidden until shown.
		GameObject Panel(Component popup, string name)
		{
			GameObject panel = Img(name, popup.transform).gameObject;
			panel.SetActive(false);
			Set(popup, "mainPanel", panel);
			return panel;
		}

		// Leaderboard row: rank, name, score and avatar.
		GameObject row = Prefab("RowLeaderBoard", typeof(Image), typeof(NFriendPanel));
		NFriendPanel rowPanel = row.GetComponent<NFriendPanel>();
		rowPanel.rank = Label("Rank", row.transform, "0");
		rowPanel.name = Label("Name", row.transform);
		rowPanel.score = Label("Score", row.transform, "0");
		rowPanel.avatar = Img("Avatar", row.transform);
		rowPanel.avatar.sprite = Blank("avatar");

		// The star that flies from the middle of the screen to a finished mode's button.
		GameObject starHome = Prefab("StarHome", typeof(Canvas), typeof(NStarHome));
		// overrideSorting lets this star's own canvas set its draw order apart from the parent
		// canvas.
		starHome.GetComponent<Canvas>().overrideSorting = true;
		NStarHome home = starHome.GetComponent<NStarHome>();
		home.effect = Img("Effect", starHome.transform).gameObject;
		home.starPanel = Make("StarPanel", starHome.transform);
		home.starPanel.SetActive(false);
		home.star = Img("Star", home.starPanel.transform).gameObject;
		home.star.transform.localScale = Vector3.one * 3f;
		home.star.GetComponent<Image>().sprite = Blank("star");

		// A coin of the shop's collect animation.
		GameObject coin = Prefab("Coin", typeof(Image), typeof(Canvas));
		coin.GetComponent<Image>().sprite = Blank("coin");

		EngineHost.RegisterScene("WordMain", () =>
		{
			Make("Main Camera", null, typeof(Camera));
			// Managers that keep themselves across scenes: root objects.
			Make<NProfileManager>("ProfileManager");
			Make<NDatabase>("Database");
			NAdManager ads = Make<NAdManager>("AdManager");
			ads.adMobInterID = "ADMOB_INTERSTITIAL_UNIT_ID";
			ads.adMobBannerID = "ADMOB_BANNER_UNIT_ID";
			ads.adMobRewardID = "ADMOB_REWARDED_UNIT_ID";
			ads.adMobNativeID = "ADMOB_NATIVE_UNIT_ID";
			ads.unityID = "UNITY_ADS_GAME_ID";
			Make<IAPSetting>("IAPSetting");
			Make<NTransition>("Transition");
			Make<Transitioner>("SceneTransitioner");
			Make<NFacebook>("Facebook");

			Transform canvas = Make("Canvas", null, typeof(Canvas)).transform;
			GameObject bg = Img("BG", canvas).gameObject;
			bg.GetComponent<Image>().sprite = Blank("bg");
			ParticleSystem explode = Make<ParticleSystem>("StarExplode", canvas);

			// The main screen: title, daily reward and the mode buttons that slide in.
			UIScreenController_WordGame screens = Make<UIScreenController_WordGame>("Screens", canvas);
			// Only one screen, "main", is handed to this controller.
			UIWordGame.UIScreen_WordGame main = Make<UIWordGame.UIScreen_WordGame>("ScreenMain", screens.transform);
			main.id = "main";
			screens.screens = new[] { main };
			NWordMain wordMain = Make<NWordMain>("WordMain", canvas);
			NMainMenuUI menuUI = Make<NMainMenuUI>("MainMenuUI", canvas);
			menuUI.BG = bg;
			menuUI.starExplode = explode;
			menuUI.starPanelPrefab = starHome;
			wordMain.g_title = At(Img("Title", main.transform).gameObject, 0f, 650f);
			wordMain.g_title.GetComponent<Image>().sprite = Blank("title");
			wordMain.g_dailyReward = Tap("BtnDailyReward", main.transform, null, 400f, 450f).gameObject;
			Transform buttons = Make("Buttons", main.transform).transform;
			// modes and plays are parallel: index i names the button, its level label and its
			// stats bar and picks its handler, so both arrays must keep the same order. Buttons
			// sit at y 300 − 200·i: 300, 100, -100 and -300.
			string[] modes = { "Hidden", "Connect", "Search", "Crossword" };
			UnityAction[] plays = { wordMain.GoHiddenGame, wordMain.GoConnect, wordMain.GoWordSearch, wordMain.GoCrossWord };
			Text[] levels = new Text[4];
			// Two entries only: the loop fills target[0] and target[1] for Hidden and Connect, the
			// only modes that get NMainMenuBtn and a star.
			menuUI.target = new GameObject[2];
			for (int i = 0; i < 4; i++)
			{
				Button b = Tap("Btn" + modes[i], buttons, plays[i], 0f, 300f - 200f * i);
				wordMain.buttonList.Add(b.gameObject);
				levels[i] = Label("Level" + modes[i], b.transform);
				if (i < 2)
				{
					NMainMenuBtn mode = b.gameObject.AddComponent<NMainMenuBtn>();
					// The mode gets "hidden" or "connect" and the index 0 or 1.
					mode.name = modes[i].ToLower();
					mode.index = i;
					mode.star = menuUI.target[i] = At(Img("Star" + modes[i], b.transform).gameObject, 250f, 0f);
					mode.star.GetComponent<Image>().sprite = Blank("star");
				}
			}
			menuUI.t_levelHidden = levels[0];
			menuUI.t_levelConnect = levels[1];
			menuUI.t_levelSearch = levels[2];
			menuUI.t_levelCrossword = levels[3];

			// Both flags false, so the header saves under "starMain"; it also takes the game
			// prefabs RegisterGame made, which must already exist.
			NHeaderMain header = Header(canvas, false, false);

			// Stats: the panel waits off-screen right with its four bars.
			NStats stats = Make<NStats>("Stats", canvas);
			stats.mainPanel = At(Make("PanelStats", stats.transform, typeof(Image), typeof(NStatsData)), 2000f, 0f);
			NStatsData data = stats.mainPanel.GetComponent<NStatsData>();
			NStatsProgress[] bars = new NStatsProgress[4];
			for (int i = 0; i < 4; i++)
			{
				// Bars use the same y values as the mode buttons, 300 down to -300.
				bars[i] = At(Make("Bar" + modes[i], stats.mainPanel.transform, typeof(NStatsProgress)), 0f, 300f - 200f * i).GetComponent<NStatsProgress>();
				// The cast assumes NStatsProgress.GameType lists its values 0 to 3 in the same
				// order as modes.
				bars[i].gameType = (NStatsProgress.GameType)i;
				bars[i].level = Label("Bar" + modes[i] + "Text", bars[i].transform);
				bars[i].progress = Img("Bar" + modes[i] + "Fill", bars[i].transform);
				bars[i].start = Img("Bar" + modes[i] + "Star", bars[i].transform);
				// Each bar's star starts at scale zero, so it is invisible at first.
				bars[i].start.transform.localScale = Vector3.zero;
				bars[i].start.sprite = Blank("star");
			}
			data.hidden = bars[0];
			data.connect = bars[1];
			data.search = bars[2];
			data.crossword = bars[3];
			data.star_hidden = bars[0].start;
			data.star_connect = bars[1].start;
			data.star_search = bars[2].start;
			data.star_crossword = bars[3].start;
			Tap("BtnHomeStats", stats.mainPanel.transform, wordMain.GoHome, -400f, 800f, NAnimationButton.SoundType.ButtonClose);

			// The notifier schedules before the settings panel's toggle, whose saved "off" cancels it.
			NNofi nofi = Make<NNofi>("Nofi", canvas);
			nofi.title = "Word game";
			nofi.msg = "New words are waiting for you!";

			// Settings: music, sound and notification toggles, feedback mail and the Facebook login.
			NSetting setting = Make<NSetting>("Setting", canvas);
			setting.mainPanel = At(Img("PanelSetting", setting.transform).gameObject, 2000f, 0f);
			Transform sp = setting.mainPanel.transform;
			Tap("BtnHomeSetting", sp, wordMain.GoHome, -400f, 800f, NAnimationButton.SoundType.ButtonClose);
			// Each toggle carries Image, Button, NClickButton and its own script, gets its on and
			// off sprites and a key string, "music", "tSound" or "tNotification"; they stack at y
			// 0, -150 and -300.
			NOnOffMusic music = Make("BtnMusic", sp, typeof(Image), typeof(Button), typeof(NClickButton), typeof(NOnOffMusic)).GetComponent<NOnOffMusic>();
			music.image = music.GetComponent<Image>();
			music.on = Blank("music_on");
			music.off = Blank("music_off");
			music.key = "music";
			NOnOffSound sound = At(Make("BtnSound", sp, typeof(Image), typeof(Button), typeof(NClickButton), typeof(NOnOffSound)), 0f, -150f).GetComponent<NOnOffSound>();
			sound.image = sound.GetComponent<Image>();
			sound.on = Blank("sound_on");
			sound.off = Blank("sound_off");
			sound.key = "tSound";
			NOnOffNofitication notify = At(Make("BtnNotification", sp, typeof(Image), typeof(Button), typeof(NClickButton), typeof(NOnOffNofitication)), 0f, -300f).GetComponent<NOnOffNofitication>();
			notify.image = notify.GetComponent<Image>();
			notify.on = Blank("notification_on");
			notify.off = Blank("notification_off");
			notify.key = "tNotification";
			// The listener is added after AddComponent, since SendEmail belongs to the NEmail that
			// exists only from then on.
			NEmail mail = Tap("BtnEmail", sp, null, 0f, -450f).gameObject.AddComponent<NEmail>();
			mail.email = "support@wordgame.example";
			mail.GetComponent<Button>().onClick.AddListener(mail.SendEmail);
			Button fbButton = Tap("BtnFacebook", sp, setting.FacebookLogin, 0f, -600f);
			NFacebookManager fb = fbButton.gameObject.AddComponent<NFacebookManager>();
			fb.buttonLogin = fbButton.GetComponent<Image>();
			fb.image = Img("FacebookAvatar", fbButton.transform);
			// The avatar image and facebookIcon share one sprite.
			fb.facebookIcon = fb.image.sprite = Blank("facebook");
			fb.name = Label("FacebookLabel", fbButton.transform, "Save Data With Facebook");

			// Leaderboard popup: global and friends' views, and the Facebook view while logged out.
			GameObject boardObj = Make("LeaderBoard", canvas, typeof(NPopupLeaderBoard), typeof(NLeaderBoard));
			NLeaderBoard board = boardObj.GetComponent<NLeaderBoard>();
			Transform bp = Panel(boardObj.GetComponent<NPopupLeaderBoard>(), "PanelLeaderBoard").transform;
			board.prefab = row;
			// Global and friend tabs sit at x -200 and 200, each calling its view switch on the
			// board.
			board.globalBtn = Tap("BtnGlobal", bp, board.ViewGlobal, -200f, 700f).gameObject;
			board.friendBtn = Tap("BtnFriend", bp, board.ViewFriend, 200f, 700f).gameObject;
			board.viewGlobal = Make("ViewGlobal", bp);
			board.globalContent = Make("ContentGlobal", board.viewGlobal.transform);
			board.viewFriend = Make("ViewFriend", bp);
			board.friendContent = Make("ContentFriend", board.viewFriend.transform);
			// The Facebook view holds only a login button that calls the board's FacebookLogin.
			board.viewFacebook = Make("ViewFacebook", bp);
			Tap("BtnLeaderBoardLogin", board.viewFacebook.transform, board.FacebookLogin);
			Tap("BtnLeaderBoardClose", bp, boardObj.GetComponent<NPopupLeaderBoard>().Hide, 400f, 800f, NAnimationButton.SoundType.ButtonClose);

			// Shop: five coin packs and a reward video, prices from the store.
			GameObject shopObj = Make("Shop", canvas, typeof(NPopup), typeof(IAPManager));
			IAPManager iap = shopObj.GetComponent<IAPManager>();
			NPopup shop = shopObj.GetComponent<NPopup>();
			Transform shp = Panel(shop, "PanelShop").transform;
			// buys and amounts are parallel: i 0 to 4 are the packs HC1 to HC5, i 5 is the reward
			// video with 40 coins and the label "Free". Items stack at y 500 − 180·i, so the video
			// sits at -400.
			UnityAction[] buys = { iap.BuyHC1, iap.BuyHC2, iap.BuyHC3, iap.BuyHC4, iap.BuyHC5, iap.RewardAds };
			int[] amounts = { 200, 500, 1200, 3000, 8000, 40 };
			for (int i = 0; i < 6; i++)
			{
				string item = i < 5 ? "HC" + (i + 1) : "Video";
				NIAPItem it = Tap("Item" + item, shp, buys[i], 0f, 500f - 180f * i).gameObject.AddComponent<NIAPItem>();
				it.amount = amounts[i];
				it.coinPrefab = coin;
				it.startPos = it.gameObject;
				// Shop coins fly to the header's coin group itself, not to its icon child as on
				// MainScene.
				it.targetPos = header.g_coin;
				it.price = Label("Price" + item, it.transform, i < 5 ? "" : "Free");
				// Items join the list in the same order as buys.
				iap.iapItemList.Add(it);
			}
			Tap("BtnCoinAndRemoveAds", shp, iap.BuyCoinAndRemoveAds, 0f, -600f);
			Tap("BtnRestore", shp, iap.Restore, 0f, -750f);
			Tap("BtnShopClose", shp, shop.Hide, 400f, 800f, NAnimationButton.SoundType.ButtonClose);

			// The footer menu.
			GameObject menu = At(Make("Menu", canvas, typeof(NStartPos)), 0f, -850f);
			wordMain.g_menu = menu;
			Tap("BtnStats", menu.transform, stats.Show, -400f, 0f);
			Tap("BtnSetting", menu.transform, setting.Show, -200f, 0f);
			Tap("BtnLeaderBoard", menu.transform, boardObj.GetComponent<NPopupLeaderBoard>().Show, 0f, 0f);
			Tap("BtnShop", menu.transform, shop.Show, 200f, 0f);
			Tap("BtnRemoveAds", menu.transform, iap.BuyRemoveAds, 400f, 0f).gameObject.AddComponent<NIsRemoveAds>();

			Review(canvas);

			// First-run privacy popup, the no-video alert, the purchase wait and the no-network alert.
			NPopupGDPR gdpr = Make<NPopupGDPR>("GDPR", canvas);
			Transform gp = Panel(gdpr, "PanelGDPR").transform;
			Tap("BtnPrivacy", gp, gdpr.OpenURL, 0f, -200f);
			Tap("BtnGDPROk", gp, gdpr.Hide, 0f, -400f, NAnimationButton.SoundType.ButtonClose);
			NPopupAlertVideo alert = Make<NPopupAlertVideo>("AlertVideo", canvas);
			Tap("BtnAlertVideoOk", Panel(alert, "PanelAlertVideo").transform, alert.Hide, 0f, -300f, NAnimationButton.SoundType.ButtonClose);
			NWaiting waiting = Make<NWaiting>("Waiting", canvas);
			// The waiting and no-network panels are plain labels that start inactive.
			waiting.panel = Label("PanelWaiting", waiting.transform, "Please wait...").gameObject;
			waiting.panel.SetActive(false);
			NNoNetAlert noNet = Make<NNoNetAlert>("NoNetAlert", canvas);
			noNet.panel = Label("PanelNoNet", noNet.transform, "No internet connection").gameObject;
			noNet.panel.SetActive(false);

		});
	}

	/// <summary>The rate-us panel (WordMain, MainScene): five stars and a submit that lights up once a star is chosen.</summary>
	public static NReview Review(Transform canvas)
	{
		NReview review = Make<NReview>("Review", canvas);
		review.mainPanel = Img("PanelReview", review.transform).gameObject;
		review.mainPanel.SetActive(false);
		review.isTest = false;
		review.counterShow = 3;
		review.timerShow = 10;
		review.activeStar = Blank("star_on");
		review.disableStar = Blank("star_off");
		review.startList = new System.Collections.Generic.List<Image>();
		// This Tap parents to the review panel, sets no sprite and keeps NAnimationButton's
		// default sound.
		Button Tap(string name, UnityAction call, float x, float y)
		{
			Button b = Btn(name, review.mainPanel.transform);
			b.onClick.AddListener(call);
			b.gameObject.AddComponent<NAnimationButton>();
			b.transform.localPosition = new Vector3(x, y, 0f);
			return b;
		}
		for (int i = 1; i <= 5; i++)
		{
			// n is copied each pass because a for loop's i is one shared variable: without the
			// copy every star's lambda would see i after the loop, 6. With it, star 3 calls
			// RateStar(3); the stars sit at x -400, -200, 0, 200 and 400.
			int n = i;
			Image star = Tap("RateStar" + n, () => review.RateStar(n), -600f + 200f * n, 100f).GetComponent<Image>();
			star.sprite = review.disableStar;
			review.startList.Add(star);
		}
		// Submit is a Text with a Button, grey at (0.5, 0.5, 0.5) and not interactable from the
		// start.
		review.t_submit = Make("BtnSubmit", review.mainPanel.transform, typeof(Text), typeof(Button)).GetComponent<Text>();
		review.t_submit.text = "Submit";
		review.t_submit.color = new Color(0.5f, 0.5f, 0.5f);
		review.t_submit.GetComponent<Button>().interactable = false;
		review.t_submit.GetComponent<Button>().onClick.AddListener(review.Submit);
		// The later button is switched to the close sound after Tap added NAnimationButton with
		// its default.
		Tap("BtnReviewLater", review.Hide, 0f, -300f).GetComponent<NAnimationButton>().soundType = NAnimationButton.SoundType.ButtonClose;
		return review;
	}
}
