// The host's part for the start: the prefabs loaded by name ("Canary", "KJTransitioner"), the pool
// entry of the first scene, and the scenes Splash, LeanTweenSamples and LeanTweenMaxTweens (the tweening
// library's samples).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
	static void RegisterStart()
	{
		// Private serialized fields, as the inspector sets them.
		void Set(object o, string field, object v) => o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, v);

		// Canary: AlteVex with its sound effects, rendered music and two layered sets.
		GameObject canary = Prefab("Canary", typeof(AlteVex), typeof(KCSoundData), typeof(KCSet), typeof(KCSet));
		string[] effects = { "Button_click", "Button_close", "Stamp_ThemeClear", "Coin", "Star", "Star_Particle", "WrongWord", "Level_Clear", "Button_Hint", "Button_Refresh", "Button_Bonus", "01_Good", "02_Great", "03_Excellent", "04_Amazing", "05_Unbelievable", "06_Outstanding", "5.PopupArrive", "7.SplashArrive" };
		KCSoundData sounds = canary.GetComponent<KCSoundData>();
		sounds.GameClips = effects.Select(n => Clip(n, 1f)).ToArray();
		sounds.clips = effects.Select(n => new KCSoundData.KCSoundEffectClip { name = n, audioClip = new[] { Clip(n + "_1", 1f), Clip(n + "_2", 1f) } }).ToArray();
		Set(canary.GetComponent<AlteVex>(), "renderedClips", new[] { "Main_music", "Overworld1", "Overworld2", "BG_Z1" }.Select(n => Clip(n, 60f)).ToArray());
		KCSet[] sets = canary.GetComponents<KCSet>();
		for (int i = 0; i < sets.Length; i++)
		{
			AlteVex.SetType type = (AlteVex.SetType)i;
			sets[i].name = type.ToString();
			sets[i].type = type;
			sets[i].setsToGoTo = new[] { (AlteVex.SetType)(1 - i) };
			sets[i].lengthInSeconds = 4f;
			sets[i].clips = ((AlteVex.TrackType[])Enum.GetValues(typeof(AlteVex.TrackType))).Select(t => new KCSet.KCMiniClip { track = t, audioClip = Clip(type + "_" + t, 4f) }).ToArray();
		}
		EngineHost.RegisterPrefab("Canary", canary);

		// KJTransitioner: the cover is a full-screen image whose CanvasGroup alpha the fades set.
		GameObject transitioner = Prefab("KJTransitioner", typeof(Canvas), typeof(KJTransitioner));
		GameObject cover = Make("Cover", transitioner.transform, typeof(Image), typeof(CanvasGroup));
		cover.GetComponent<Image>().color = Color.black;
		cover.GetComponent<CanvasGroup>().alpha = 0f;
		transitioner.GetComponent<KJTransitioner>().cover = cover.GetComponent<CanvasGroup>();
		EngineHost.RegisterPrefab("KJTransitioner", transitioner);

		// What the first scene's pool fills itself with.
		GameObject poolItem = Prefab("PoolItem", typeof(Image));
		poolItem.GetComponent<Image>().sprite = Blank("PoolItem");

		EngineHost.RegisterScene("Splash", () =>
		{
			Make("Camera", null, typeof(Camera));
			KJAppStart appStart = Make<KJAppStart>("AppStart");
			Set(appStart, "debugProfile", new KJDebug.DebugProfile());
			appStart.poolObjects = new[] { new KJPool.PoolEntry { prefab = poolItem, count = 5 } };
			Transform canvas = Make("Canvas", null, typeof(Canvas)).transform;
			Make<NSplash>("Splash", canvas).loading = Label("Loading", canvas, "Loading");
		});

		// The samples, each on its own object at the origin (transform.position is the local one).
		EngineHost.RegisterScene("LeanTweenSamples", () =>
		{
			Make("Camera", null, typeof(Camera));
			Testing243 t243 = Make<Testing243>("Testing243");
			t243.cube1 = Make("Cube1", t243.transform);
			t243.light = Make<Light>("Light", t243.transform);
			t243.imageRectTransform = (RectTransform)Img("Image", t243.transform).transform;
			Make<Testing246>("Testing246").tweenAlpha = Make("TweenAlpha");
			Make<TestingColorTweening>("TestingColorTweening");
			Make<TestingDescr>("TestingDescr").go = Make("DescrCube");
			Make<TestingIssue>("TestingIssue");
			TestingIssue2 t2 = Make<TestingIssue2>("TestingIssue2");
			t2.rect = (RectTransform)Img("Issue2Rect", t2.transform).transform;
			t2.go = Make("Issue2Go");
			t2.go.transform.localPosition = new Vector3(200f, 100f, 0f);
			t2.go2 = Make("Issue2Go2");
		});
		// Apart: it sets the time scale to 0 every frame, which would stop the others' tweens.
		EngineHost.RegisterScene("LeanTweenMaxTweens", () => Make<TestingMaxTweens>("TestingMaxTweens"));
	}
}
