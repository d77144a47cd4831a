// Stand-in for the DOTween tweening library (DG.Tweening): a component holding one set-up tween
// of its own transform (a local move), run by DOPlay.
using UnityEngine;

namespace DG.Tweening
{
	public enum DOTweenAnimationType
	{
		LocalMove
	}

	public class DOTweenAnimation : MonoBehaviour
	{
		public DOTweenAnimationType animationType;
		public Vector3 endValueV3;
		public float duration = 1f;
		public float delay;

		public void DOPlay()
		{
			LeanTween.moveLocal(gameObject, endValueV3, duration).setDelay(delay);
		}
	}
}
