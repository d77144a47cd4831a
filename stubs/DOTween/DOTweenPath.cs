// Stand-in for the DOTween tweening library (DG.Tweening): a component that moves its object
// through the way points (world positions) in wps, read when played, over duration seconds.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
	public class DOTweenPath : MonoBehaviour
	{
		public float duration = 1f;
		public List<Vector3> wps = new List<Vector3>();
		public Tween tween = new Tween();
		// Inspector event raised after tween's own callback when the path ends.
		public UnityEvent onComplete = new UnityEvent();

		public void DOPlay()
		{
			Transform t = transform;
			List<Vector3> points = new List<Vector3>(wps);
			LeanTween.Add(gameObject, duration, () => points.Insert(0, t.position), e =>
			{
				if (points.Count < 2) return;
				if (e == 1f)
				{
					t.position = points[points.Count - 1];
					return;
				}
				float u = e * (points.Count - 1);
				int i = Math.Min((int)u, points.Count - 2);
				t.position = points[i] + (points[i + 1] - points[i]) * (u - i);
			}).setOnComplete(() =>
			{
				tween.Fire();
				onComplete.Invoke();
			});
		}
	}
}
