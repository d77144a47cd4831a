// Stand-in for the LeanTween tweening library: starts tweens on transforms, colours and values;
// a hidden driver object kept across scenes advances them every frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class LeanTween
{
	internal static List<LTDescr> tweens = new List<LTDescr>();
	static LeanTweenDriver driver;
	static int lastId;

	public static void init(int maxSimultaneousTweens = 400)
	{
		// maxSimultaneousTweens is ignored here; LeanTween uses it to size its pool of tweens.
		Driver();
	}

	static void Driver()
	{
		if (driver != null) return;
		// A missing driver means the engine was reset: tweens left from before are dropped.
		tweens.Clear();
		GameObject go = new GameObject("~LeanTween");
		UnityEngine.Object.DontDestroyOnLoad(go);
		driver = go.AddComponent<LeanTweenDriver>();
	}

	internal static LTDescr Add(GameObject target, float time, Action begin, Action<float> apply)
	{
		Driver();
		LTDescr d = new LTDescr { id = ++lastId, target = target, bound = target != null, time = time, begin = begin, apply = apply };
		tweens.Add(d);
		return d;
	}

	static LTDescr F(GameObject g, float to, float time, Func<float> get, Action<float> set)
	{
		float from = 0;
		return Add(g, time, () => from = get(), e => set(e == 1f ? to : from + (to - from) * e));
	}

	static LTDescr V(GameObject g, Vector3 to, float time, Func<Vector3> get, Action<Vector3> set)
	{
		Vector3 from = to;
		return Add(g, time, () => from = get(), e => set(e == 1f ? to : from + (to - from) * e));
	}

	static Color Lerp(Color a, Color b, float e)
	{
		return e == 1f ? b : new Color(a.r + (b.r - a.r) * e, a.g + (b.g - a.g) * e, a.b + (b.b - a.b) * e, a.a + (b.a - a.a) * e);
	}

	public static LTDescr move(GameObject g, Vector3 to, float time)
	{
		return V(g, to, time, () => g.transform.position, v => g.transform.position = v);
	}

	public static LTDescr moveLocal(GameObject g, Vector3 to, float time)
	{
		return V(g, to, time, () => g.transform.localPosition, v => g.transform.localPosition = v);
	}

	public static LTDescr moveX(GameObject g, float to, float time)
	{
		return F(g, to, time, () => g.transform.position.x, x => { Vector3 p = g.transform.position; p.x = x; g.transform.position = p; });
	}

	public static LTDescr moveLocalX(GameObject g, float to, float time)
	{
		return F(g, to, time, () => g.transform.localPosition.x, x => { Vector3 p = g.transform.localPosition; p.x = x; g.transform.localPosition = p; });
	}

	public static LTDescr moveLocalY(GameObject g, float to, float time)
	{
		return F(g, to, time, () => g.transform.localPosition.y, y => { Vector3 p = g.transform.localPosition; p.y = y; g.transform.localPosition = p; });
	}

	public static LTDescr scale(GameObject g, Vector3 to, float time)
	{
		return V(g, to, time, () => g.transform.localScale, v => g.transform.localScale = v);
	}

	public static LTDescr scale(RectTransform rect, Vector3 to, float time)
	{
		return scale(rect.gameObject, to, time);
	}

	public static LTDescr scaleX(GameObject g, float to, float time)
	{
		return F(g, to, time, () => g.transform.localScale.x, x => { Vector3 s = g.transform.localScale; s.x = x; g.transform.localScale = s; });
	}

	public static LTDescr scaleY(GameObject g, float to, float time)
	{
		return F(g, to, time, () => g.transform.localScale.y, y => { Vector3 s = g.transform.localScale; s.y = y; g.transform.localScale = s; });
	}

	public static LTDescr scaleZ(GameObject g, float to, float time)
	{
		return F(g, to, time, () => g.transform.localScale.z, z => { Vector3 s = g.transform.localScale; s.z = z; g.transform.localScale = s; });
	}

	// Turns the local z angle to the target the short way round.
	public static LTDescr rotateZ(GameObject g, float to, float time)
	{
		return F(g, to, time, () =>
		{
			float d = (g.transform.localEulerAngles.z - to) % 360f;
			return to + (d > 180f ? d - 360f : d < -180f ? d + 360f : d);
		}, z => { Vector3 r = g.transform.localEulerAngles; r.z = z; g.transform.localEulerAngles = r; });
	}

	// Turns by the given degrees about the axis, from the angles it had when the tween began.
	public static LTDescr rotateAround(GameObject g, Vector3 axis, float add, float time)
	{
		Vector3 from = Vector3.zero;
		return Add(g, time, () => from = g.transform.localEulerAngles, e => g.transform.localEulerAngles = from + axis * (add * e));
	}

	// The colour of the UI graphic (Image, Text) on the object.
	public static LTDescr color(RectTransform rect, Color to, float time)
	{
		Graphic graphic = rect.GetComponent<Graphic>();
		Color from = to;
		return Add(rect.gameObject, time, () => from = graphic.color, e => graphic.color = Lerp(from, to, e));
	}

	public static LTDescr value(GameObject g, Action<float> callback, float from, float to, float time)
	{
		return Add(g, time, null, e => callback(e == 1f ? to : from + (to - from) * e));
	}

	public static LTDescr value(GameObject g, Color from, Color to, float time)
	{
		LTDescr d = null;
		d = Add(g, time, null, e =>
		{
			if (d.colorUpdate != null) d.colorUpdate(Lerp(from, to, e), d.updateParam);
		});
		return d;
	}

	// With setRepeat the callback runs at the end of every loop.
	public static LTDescr delayedCall(float delay, Action callback)
	{
		return Add(null, delay, null, e => { }).setOnComplete(callback);
	}

	public static bool isTweening(GameObject g)
	{
		return tweens.Exists(d => d.bound && d.target == g);
	}

	public static bool isTweening(int id)
	{
		return tweens.Exists(d => d.id == id);
	}

	public static LTDescr descr(int id)
	{
		return tweens.Find(d => d.id == id);
	}

	public static void pause(int id)
	{
		LTDescr d = descr(id);
		if (d != null) d.pause();
	}

	public static void resume(int id)
	{
		LTDescr d = descr(id);
		if (d != null) d.resume();
	}

	public static LTSeq sequence(bool initSequence)
	{
		return new LTSeq();
	}
}

// Advances every running tween once a frame; a tween whose object was destroyed is dropped.
public class LeanTweenDriver : MonoBehaviour
{
	void Update()
	{
		foreach (LTDescr d in LeanTween.tweens.ToArray())
		{
			if (d.bound && d.target == null)
			{
				LeanTween.tweens.Remove(d);
				continue;
			}
			if (d.paused || !LeanTween.tweens.Contains(d) || !d.Step()) continue;
			if (--d.loops == 0)
				LeanTween.tweens.Remove(d);
			else
				d.passed = 0;
			d.Complete();
		}
	}
}
