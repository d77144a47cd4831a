// The host's part for the games: the header (shared with WordMain) with its star and combo prefabs,
// and the scenes MainScene (the connect game's parts in this commit) and WordHidden.
using System.Reflection;
using DG.Tweening;
using UIWordGame;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
	/// <summary>
	/// Built once by RegisterGame and read by every Header call, WordMain's included; a Header call
	/// made before RegisterGame has run gets null prefabs.
	/// </summary>
	static GameObject gameStarRun, gameStarRunConnect, gameCombo, gameComboConnect, gameStarComplete, gameCoin, gameMoveItem;

	/// <summary>
	/// Makes the shared prefabs right away, then hands two builder lambdas to
	/// EngineHost.RegisterScene; nothing inside a lambda exists until that lambda runs, while the
	/// prefabs above it already do.
	/// </summary>
	static void RegisterGame()
	{
		// Private serialized fields, as the inspector sets them.
		void Set(object o, string field, object v) => o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, v);
		T At<T>(T c, float x, float y) where T : Component { c.transform.localPosition = new Vector3(x, y, 0f); return c; }
		Image Pic(string name, Transform parent, float x = 0f, float y = 0f) { Image i = At(Img(name, parent), x, y); i.sprite = Blank(name); return i; }
		Button Tap(string name, Transform parent, UnityEngine.Events.UnityAction call) { Button b = Btn(name, parent); b.GetComponent<Image>().sprite = Blank(name); b.onClick.AddListener(call); return b; }
		// The camera is a separate object with no parent; only the canvas transform is returned,
		// for the scene's UI to hang on.
		Transform Stage()
		{
			Canvas c = Make<Canvas>("Canvas");
			Make<Camera>("Camera");
			return c.transform;
		}
		void Back(Transform canvas)
		{
			Button b = At(Btn("BtnBack", canvas), -480f, 760f);
			b.GetComponent<Image>().sprite = Blank("BtnBack");
			b.onClick.AddListener(b.gameObject.AddComponent<NButtonBack>().GoMain);
		}
		GameObject Tutorial(string name, Transform popup, UnityEngine.Events.UnityAction close, string title, string des)
		{
			// The panel starts inactive; NTutorialData gets both labels and the strings to put in
			// them, and the close button at (0, -300) runs the action the caller passes, Hide in
			// both scenes.
			GameObject panel = Make(name, popup, typeof(Image), typeof(NTutorialData));
			panel.SetActive(false);
			NTutorialData data = panel.GetComponent<NTutorialData>();
			data.title_t = At(Label("TextTutorialTitle", panel.transform), 0f, 300f);
			data.des_t = Label("TextTutorialDes", panel.transform);
			data.title = title;
			data.des = des;
			At(Tap("BtnTutorialClose", panel.transform, close), 0f, -300f);
			return panel;
		}

		// Stars that fly along a path from Pt1 to the game-star icon; the path's end event calls GetStar
		// (the inspector's persistent call), which counts the label up.
		GameObject StarRun(string name)
		{
			// StarPathEnd is added next to the path and the effect, so its Awake finds both with
			// GetComponent and wires the path's end to GetStar.
			GameObject p = Prefab(name, typeof(NStarRunEffect), typeof(DOTweenPath), typeof(StarPathEnd));
			NStarRunEffect e = p.GetComponent<NStarRunEffect>();
			e.starImage = Pic("StarRunImage", p.transform);
			e.t_star = Label("TextStarAdd", p.transform);
			e.starEffect = Make<ParticleSystem>("StarRunParticle", p.transform);
			e.tween = p.GetComponent<DOTweenPath>();
			e.tween.wps.Add(new Vector3(300f, 200f, 0f));
			return p;
		}
		gameStarRun = StarRun("StarRun");
		gameStarRunConnect = StarRun("StarRunConnect");
		// Combo badges: a sprite per combo level (Good at count 2 … Outstanding), rising as they pop.
		GameObject Combo(string name)
		{
			GameObject p = Prefab(name, typeof(Image), typeof(NComboStar), typeof(DOTweenAnimation));
			// Parked at y -1000; the LocalMove tween below ends at y -800, so the badge climbs 200
			// units.
			p.transform.localPosition = new Vector3(0f, -1000f, 0f);
			NComboStar c = p.GetComponent<NComboStar>();
			c.image = p.GetComponent<Image>();
			c.spriteList = new System.Collections.Generic.List<Sprite>();
			foreach (string s in new[] { "Good", "Great", "Excellent", "Amazing", "Unbelievable", "Outstanding" }) c.spriteList.Add(Blank("Combo" + s));
			c.starBomb = Make<ParticleSystem>("ComboBurst", p.transform);
			c.tween = p.GetComponent<DOTweenAnimation>();
			c.tween.animationType = DOTweenAnimationType.LocalMove;
			c.tween.endValueV3 = new Vector3(0f, -800f, 0f);
			return p;
		}
		gameCombo = Combo("ComboBadge");
		gameComboConnect = Combo("ComboBadgeConnect");
		gameStarComplete = Prefab("StarComplete", typeof(Image));
		gameStarComplete.GetComponent<Image>().sprite = Blank("StarComplete");
		// The coin carries a Canvas because NIAPItem.RunCoinTimer calls GetComponent<Canvas>() on
		// every coin it instantiates to set its sorting; without one that line throws.
		gameCoin = Prefab("Coin", typeof(Image), typeof(Canvas));
		gameCoin.GetComponent<Image>().sprite = Blank("Coin");
		gameMoveItem = Prefab("MoveItem", typeof(Image), typeof(Canvas));
		gameMoveItem.GetComponent<Image>().sprite = Blank("MoveItem");

		EngineHost.RegisterScene("MainScene", () =>
		{
			Transform canvas = Stage();
			// Connect mode on and hidden mode off, so Header picks the save key "starConnect".
			NHeaderMain header = Header(canvas, true, false);
			// Child 0 of the coin group is IconCoin, which Header creates before TextCoin; both
			// coin rewards on this scene fly to it, so reordering Header's children changes the
			// target.
			GameObject coinIcon = header.g_coin.transform.GetChild(0).gameObject;
			LevelsParser levels = Make<LevelsParser>("LevelsParser");
			levels.iconImage = new[] { Blank("IconWorld0"), Blank("IconWorld1"), Blank("IconWorld2"), Blank("IconWorld3") };

			// The game screen: the connect game's small parts.
			UIScreen_WordGame game = Make<UIScreen_WordGame>("ScreenGame", canvas);
			// The id is what UIScreenController_WordGame.Show receives; ConnectGame.Complete asks
			// for "complete", the id given to the complete screen below.
			game.id = "game";
			NWordTab tab = At(Make<NWordTab>("WordTab", game.transform), 0f, 600f);
			Set(tab, "mainImage", tab.gameObject.AddComponent<Image>());
			Set(tab, "iconImage", Pic("WordTabIcon", tab.transform));
			Set(tab, "listColor", new[] { new Color(0.9f, 0.3f, 0.3f), new Color(0.3f, 0.7f, 0.3f), new Color(0.3f, 0.5f, 0.9f) });
			SnapCountUIImage snap = At(Make<SnapCountUIImage>("SnapDots", game.transform), 0f, 500f);
			// Three dots at x = 40·i − 40, that is -40, 0 and 40.
			for (int i = 0; i < 3; i++) snap.listImageCountSnap.Add(Pic("Dot" + i, snap.transform, 40f * i - 40f));
			snap.activeColor = Color.white;
			snap.deactiveColor = new Color(0.5f, 0.5f, 0.5f);
			NLevelSelectConnect select = At(Make<NLevelSelectConnect>("LevelSelect", game.transform), 0f, 400f);
			select.icon = Pic("LevelSelectIcon", select.transform, -100f);
			select.text = Label("TextLevelSelect", select.transform);
			ExtraWordCoinRun extra = At(Make<ExtraWordCoinRun>("ExtraWord", game.transform), -400f, -700f);
			extra.wordCollectAnimation = extra.gameObject.AddComponent<Animator>();
			// The chained assignment puts one new NIAPItem in extra.itemIAP and in the local.
			// Amount 10 halves to 5, so each coin carries 5 / 10 = 0 plus 1 for the first five
			// landings of each real timer: 5 + 5 = 10 coins in all.
			NIAPItem extraCoins = extra.itemIAP = extra.gameObject.AddComponent<NIAPItem>();
			extraCoins.coinPrefab = gameCoin;
			extraCoins.startPos = extra.gameObject;
			extraCoins.targetPos = coinIcon;
			extraCoins.amount = 10;
			NObjectMove mover = Make<NObjectMove>("ObjectMove", game.transform);
			mover.objectPrefab = gameMoveItem;
			mover.startPos = Pic("MoveFrom", mover.transform, 400f, -700f).gameObject;
			mover.targetPos = Pic("MoveTo", mover.transform, 400f, 700f).gameObject;
			// The cast needs the ScrollList object to carry a RectTransform or it throws; the
			// content gets the list as rec and starts 900 wide with zero height.
			RectTransform list = (RectTransform)Make("ScrollList", game.transform).transform;
			list.sizeDelta = new Vector2(900f, 1200f);
			NSetContentScrollBar content = Make<NSetContentScrollBar>("ScrollContent", list);
			content.rec = list;
			((RectTransform)content.transform).sizeDelta = new Vector2(900f, 0f);
			Text outline = At(Label("TextOutline", game.transform, "Letter"), 0f, 200f);
			outline.gameObject.AddComponent<BetterOutline>().effectDistance = new Vector2(2f, 2f);
			Gradient gradient = At(Label("TextGradient", game.transform, "Level"), 0f, 100f).gameObject.AddComponent<Gradient>();
			gradient.topColor = new Color32(255, 220, 80, 255);
			gradient.bottomColor = new Color32(255, 120, 0, 255);
			NNativeGoogle native = At(Make<NNativeGoogle>("NativeAd", game.transform), 0f, -850f);
			native.loading = Pic("NativeAdLoading", native.transform).gameObject;

			// The level-complete screen, shown by the screen controller.
			UIScreenComplete_Connect done = Make<UIScreenComplete_Connect>("ScreenComplete", canvas);
			done.id = "complete";
			done.gameObject.SetActive(false);
			Set(done, "categoryIconImage", Pic("CategoryIcon", done.transform, 0f, 600f));
			Set(done, "categoryNameText", At(Label("TextCategoryName", done.transform), 0f, 700f));
			Set(done, "categoryLevelText", At(Label("TextCategoryLevel", done.transform), 0f, 500f));
			Set(done, "plusOneHintText", At(Label("PlusOneHint", done.transform, "+1 hint"), 0f, 400f).gameObject);
			NProgressComplete progress = Make<NProgressComplete>("Progress", done.transform);
			Set(done, "progress", progress);
			// The bonus text starts at "0/10" and the bar's fillAmount at 0, so the progress shows
			// empty at first.
			progress.starAndtarget = At(Label("TextBonus", progress.transform, "0/10"), 0f, -100f);
			progress.starCount_t = At(Label("TextStarCount", progress.transform), 200f, 0f);
			progress.progress = Pic("BarBonus", progress.transform);
			progress.progress.fillAmount = 0f;
			progress.gift = Pic("Gift", progress.transform, 300f, 0f);
			progress.giftTop = Pic("GiftTop", progress.transform, 300f, 40f);
			progress.radialShine = Pic("RadialShine", progress.transform, 300f, 0f).gameObject;
			progress.coinEffect = Pic("CoinEffect", progress.transform, 300f, 0f).gameObject;
			progress.coinEffect.SetActive(false);
			// TotalStar sits at (0, 250); its icon at x -60 is the target for the complete-screen
			// stars and, below, for the header's stars too.
			progress.totalStar = At(Make("TotalStar", progress.transform).transform, 0f, 250f).gameObject;
			progress.i_totalStar = Pic("IconTotalStarEnd", progress.totalStar.transform, -60f);
			progress.t_totalStarEnd = At(Label("TextTotalStarEnd", progress.totalStar.transform, "0"), 40f, 0f);
			progress.starPrefab = gameStarComplete;
			progress.startPos = Make("StarStart", progress.transform);
			progress.targetPos = progress.i_totalStar.gameObject;
			// Amount 20 halves to 10, one coin per landing with no remainder, so the two real
			// timers add 10 + 10 = 20 coins.
			NIAPItem giftCoins = progress.itemIAP = Make<NIAPItem>("GiftCoins", progress.gift.transform);
			giftCoins.coinPrefab = gameCoin;
			giftCoins.startPos = progress.gift.gameObject;
			giftCoins.targetPos = coinIcon;
			giftCoins.amount = 20;
			progress.hideObject = new[] { At(Tap("BtnHome", done.transform, done.GoHome), 0f, -600f).gameObject };
			// At level end the stars jump to the complete screen's total.
			header.targetAllStar = progress.i_totalStar.gameObject;
			Make<UIScreenController_WordGame>("ScreenController", canvas).screens = new[] { game, done };

			Review(canvas);

			NPopupTutorial tutorial = Make<NPopupTutorial>("PopupTutorial", canvas);
			// mainPanel2 is private, so it is set by reflection; the panel's close button calls
			// the popup's own Hide.
			Set(tutorial, "mainPanel2", Tutorial("PanelTutorial", tutorial.transform, tutorial.Hide, "How to play", "Connect the letters to make words."));
			Back(canvas);
			Make<NTransition>("Transition");
			Make<NMemory>("Memory");
			// ConnectGame gets the complete screen and the mover directly; Complete and Move go
			// through these references.
			ConnectGame play = Make<ConnectGame>("ConnectGame");
			play.complete = done;
			play.mover = mover;
		});

		EngineHost.RegisterScene("WordHidden", () =>
		{
			Transform canvas = Stage();
			// Hidden mode only, so the header saves under "starHidden"; the returned header is not
			// kept.
			Header(canvas, false, true);
			NPopupTutorialHidden tutorial = Make<NPopupTutorialHidden>("PopupTutorialHidden", canvas);
			Set(tutorial, "mainPanel2", Tutorial("PanelTutorialHidden", tutorial.transform, tutorial.Hide, "How to play", "Find the hidden words in the picture."));
			Back(canvas);
		});
	}

	/// <summary>The header: coins, total stars, this game's stars, and the combo and star effects.</summary>
	public static NHeaderMain Header(Transform parent, bool connectMode, bool hiddenMode)
	{
		Transform At(Component c, float x, float y) { c.transform.localPosition = new Vector3(x, y, 0f); return c.transform; }
		NHeaderMain h = Make<NHeaderMain>("Header", parent);
		At(h, 0f, 860f);
		h.isConnectMode = connectMode;
		h.isHiddenMode = hiddenMode;
		// Connect wins when both flags are set; with both false, as WordMain passes, the key is
		// "starMain".
		h.keySave = connectMode ? "starConnect" : hiddenMode ? "starHidden" : "starMain";
		// Coins sit at x -380 and total stars at x 380 in a row at the header's own y of 860; this
		// game's stars sit at y -120 below it.
		h.g_coin = At(Make<NStartPos>("HeaderCoin", h.transform), -380f, 0f).gameObject;
		At(Img("IconCoin", h.g_coin.transform), -60f, 0f).GetComponent<Image>().sprite = Blank("Coin");
		h.t_coin = Label("TextCoin", h.g_coin.transform, "0");
		h.g_star = At(Make<NStartPos>("HeaderStar", h.transform), 380f, 0f).gameObject;
		h.targetAllStar = At(Img("IconTotalStar", h.g_star.transform), -60f, 0f).gameObject;
		h.targetAllStar.GetComponent<Image>().sprite = Blank("Star");
		h.t_totalStar = Label("TextTotalStar", h.g_star.transform, "0");
		Transform gameStar = At(Make("GameStar", h.transform).transform, 0f, -120f);
		h.starImage = At(Img("IconGameStar", gameStar), -60f, 0f).gameObject;
		h.starImage.GetComponent<Image>().sprite = Blank("Star");
		h.t_gameStar = Label("TextGameStar", gameStar, "0");
		h.pt1 = At(Make("Pt1", h.transform).transform, 0f, -1100f).gameObject;
		h.ct1 = At(Make("Ct1", h.transform).transform, 0f, -900f).gameObject;
		// GameStar is at (0, -120) and its icon at x -60 inside it, so pt2 and ct2 at (-60, -120)
		// coincide with the game-star icon in header coordinates; pt1 and ct1 lie far below, at y
		// -1100 and -900.
		h.pt2 = At(Make("Pt2", h.transform).transform, -60f, -120f).gameObject;
		h.ct2 = At(Make("Ct2", h.transform).transform, -60f, -120f).gameObject;
		h.starPrefab = gameStarRun;
		h.starPrefabConnect = gameStarRunConnect;
		h.comboPrefab = gameCombo;
		h.comboPrefabConnect = gameComboConnect;
		h.starCompletePrefab = gameStarComplete;
		return h;
	}
}

/// <summary>The star path's end event, wired as the inspector does: it calls NStarRunEffect.GetStar.</summary>
public class StarPathEnd : MonoBehaviour
{
	void Awake()
	{
		// Needs DOTweenPath and NStarRunEffect on the same object, as StarRun's Prefab call
		// provides; each Awake adds one listener.
		GetComponent<DOTweenPath>().onComplete.AddListener(GetComponent<NStarRunEffect>().GetStar);
	}
}

/// <summary>
/// Stands for the connect game's play code, which this commit lacks: it calls the parts with the
/// arguments that code passes (commands send one argument at most).
/// </summary>
public class ConnectGame : MonoBehaviour
{
	public UIScreenComplete_Connect complete;
	public NObjectMove mover;

	// The level of the selected world is finished: the complete screen is shown.
	public void Complete(int level)
	{
		// The level is stored before the controller shows "complete"; Showing then gets the
		// selected world's icon and title, so that world index must be valid for the icon array
		// and the pack's child nodes.
		LevelsParser.selectedLevel = level;
		UIScreenController_WordGame.Instance.Show("complete", false, false);
		complete.Showing(LevelsParser.levelParser.iconImage[LevelsParser.selectedWorld], World(LevelsParser.selectedWorld));
	}

	public void Move(int count) => mover.MoveObject(count);

	public void SelectWorld(int world)
	{
		// The selection is stored first, then the level-select part gets the same world's icon and
		// title.
		LevelsParser.selectedWorld = world;
		NLevelSelectConnect.Instance.SetIcon(LevelsParser.levelParser.iconImage[world], World(world));
	}

	public void Fade(string scene) => KJCore.Singleton.FadeToScene(scene);

	/// <summary>
	/// Takes the world's child node of the selected pack by position and returns the value of its
	/// "title" attribute.
	/// </summary>
	static string World(int world) => LevelsParser.levelParser.packs[LevelsParser.selectedPack].ChildNodes[world].Attributes["title"].Value;
}
