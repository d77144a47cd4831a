// Stand-in for the DOTween tweening library (DG.Tweening): a tween handle with its completion
// callback, and the Transform shortcuts DOMove and DOJump. Runs on the LeanTween stand-in's driver.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public class Tween
	{
		Action done;

		public Tween OnComplete(Action action)
		{
			done = action;
			return this;
		}

		// Read when the motion ends, so a callback set after the start still runs.
		internal void Fire()
		{
			if (done != null) done();
		}
	}

	public static class ShortcutExtensions
	{
		public static Tween DOMove(this Transform t, Vector3 to, float duration)
		{
			Tween tween = new Tween();
			Vector3 from = to;
			LeanTween.Add(t.gameObject, duration, () => from = t.position, e => t.position = e == 1f ? to : from + (to - from) * e).setOnComplete(tween.Fire);
			return tween;
		}

		// Straight to the end point while hopping numJumps times, jumpPower high.
		public static Tween DOJump(this Transform t, Vector3 to, float jumpPower, int numJumps, float duration)
		{
			Tween tween = new Tween();
			Vector3 from = to;
			LeanTween.Add(t.gameObject, duration, () => from = t.position, e =>
				t.position = e == 1f ? to : from + (to - from) * e + new Vector3(0, jumpPower * MathF.Abs(MathF.Sin(MathF.PI * numJumps * e)), 0)).setOnComplete(tween.Fire);
			return tween;
		}
	}
}
