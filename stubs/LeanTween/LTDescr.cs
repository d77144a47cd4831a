// Stand-in for the LeanTween tweening library: one tween, its settings and its progress.
using System;
using UnityEngine;

public class LTDescr
{
	public int id;
	// Seconds run since the delay ended, within the current loop.
	public float passed;
	internal GameObject target;
	internal bool bound, started, paused, unscaled;
	internal float time, delay;
	internal int loops = 1;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal Action begin;
	internal Action<float> apply;
	internal Action<Color, object> colorUpdate;
	internal object updateParam;
	Action done;
	Action<object> doneParam;
	object doneArg;

	public LTDescr setDelay(float seconds) { delay = seconds; return this; }
	public LTDescr setRepeat(int count) { loops = count; return this; }
	public LTDescr setUseEstimatedTime(bool useUnscaled) { unscaled = useUnscaled; return this; }
	public LTDescr setOnComplete(Action callback) { done = callback; return this; }
	public LTDescr setOnComplete(Action<object> callback, object param) { doneParam = callback; doneArg = param; return this; }
	public LTDescr setOnUpdate(Action<Color, object> callback) { colorUpdate = callback; return this; }
	public LTDescr setOnUpdateParam(object param) { updateParam = param; return this; }
	public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
	public LTDescr setEaseOutBack() { return setEase(LeanTweenType.easeOutBack); }
	public LTDescr setEaseInBack() { return setEase(LeanTweenType.easeInBack); }
	public LTDescr setEaseInOutSine() { return setEase(LeanTweenType.easeInOutSine); }
	public LTDescr setEaseInOutExpo() { return setEase(LeanTweenType.easeInOutExpo); }
	public LTDescr setEaseInOutBack() { return setEase(LeanTweenType.easeInOutBack); }
	public LTDescr pause() { paused = true; return this; }
	public LTDescr resume() { paused = false; return this; }

	// Applies the state for the time passed so far (the start values are read on first use).
	public LTDescr updateNow()
	{
		if (!started)
		{
			started = true;
			if (begin != null) begin();
		}
		apply(Ease(time > 0 ? Math.Min(passed / time, 1f) : 1f));
		return this;
	}

	// One frame; true when the current loop has reached its end.
	internal bool Step()
	{
		float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0)
		{
			delay -= dt;
			if (delay > 0) return false;
			dt = -delay;
			delay = 0;
		}
		passed += dt;
		updateNow();
		return passed >= time;
	}

	internal void Complete()
	{
		if (done != null) done();
		if (doneParam != null) doneParam(doneArg);
	}

	float Ease(float t)
	{
		const float s = 1.70158f, s2 = s * 1.525f;
		if (t >= 1f) return ease == LeanTweenType.punch ? 0f : 1f;
		switch (ease)
		{
			case LeanTweenType.easeOutBack:
				t -= 1f;
				return t * t * ((s + 1f) * t + s) + 1f;
			case LeanTweenType.easeInBack:
				return t * t * ((s + 1f) * t - s);
			case LeanTweenType.easeInOutSine:
				return (1f - MathF.Cos(MathF.PI * t)) / 2f;
			case LeanTweenType.easeInOutExpo:
				if (t <= 0f) return 0f;
				return t < 0.5f ? MathF.Pow(2f, 20f * t - 10f) / 2f : (2f - MathF.Pow(2f, 10f - 20f * t)) / 2f;
			case LeanTweenType.easeInOutBack:
				t *= 2f;
				if (t < 1f) return t * t * ((s2 + 1f) * t - s2) / 2f;
				t -= 2f;
				return (t * t * ((s2 + 1f) * t + s2) + 2f) / 2f;
			case LeanTweenType.punch:
				// Out to the target and back, swinging less each time, ending where it began.
				return MathF.Sin(5f * MathF.PI * t) * (1f - t) * (1f - t);
			default:
				return t;
		}
	}

	public override string ToString()
	{
		return "LTDescr id:" + id + " passed:" + passed + " time:" + time + " paused:" + paused;
	}
}
