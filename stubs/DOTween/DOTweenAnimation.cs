// Stand-in for the DOTween tweening library (DG.Tweening): a component holding one set-up tween
// of its own transform, run by DOPlay.
using UnityEngine;

namespace DG.Tweening
{
	public enum DOTweenAnimationType
	{
		Scale,
		Move,
		LocalMove,
		Rotate
	}

	public class DOTweenAnimation : MonoBehaviour
	{
		// Left unset it only turns the object upright, so it leaves other tweens' work alone.
		public DOTweenAnimationType animationType = DOTweenAnimationType.Rotate;
		public Vector3 endValueV3;
		public float duration = 1f;
		public float delay;

		public void DOPlay()
		{
			LTDescr d;
			if (animationType == DOTweenAnimationType.Move)
				d = LeanTween.move(gameObject, endValueV3, duration);
			else if (animationType == DOTweenAnimationType.LocalMove)
				d = LeanTween.moveLocal(gameObject, endValueV3, duration);
			else if (animationType == DOTweenAnimationType.Rotate)
				d = LeanTween.rotateZ(gameObject, endValueV3.z, duration);
			else
				d = LeanTween.scale(gameObject, endValueV3, duration);
			d.setDelay(delay);
		}
	}
}
