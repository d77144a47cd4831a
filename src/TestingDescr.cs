/*
 * startTween stores a moveX tween id so checkTweenDescr can later look up its descriptor and
 * whether it is still running.
 */
using UnityEngine;

public class TestingDescr : MonoBehaviour
{
	int tweenId;
	public GameObject go;

	public void startTween()
	{
		tweenId = LeanTween.moveX(go, 10f, 1f).id;

		Debug.Log("tweenId:" + tweenId);
	}

	public void checkTweenDescr()
	{
		LTDescr descriptionAtStart = LeanTween.descr(tweenId);
		Debug.Log("descr:" + descriptionAtStart);
		Debug.Log("isTweening:" + LeanTween.isTweening(tweenId));
	}
}
