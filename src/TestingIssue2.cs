/*
 * Holds a ten-second move tween at its midpoint, paused, until five unscaled seconds pass, while
 * punch-scaling go2 on each axis.
 */
using UnityEngine;

public class TestingIssue2 : MonoBehaviour
{


	public RectTransform rect;

	public GameObject go;

	public GameObject go2;



	LTDescr descr;

	bool set;

	// Use this for initialization
	void Start()
	{
		descr = LeanTween.move(go, new Vector3(0, 0, 100), 10f);

		// Setting passed to 5 and calling updateNow places go at the five-second point before
		// pause freezes it there.
		descr.passed = 5f;
		descr.updateNow();
		descr.pause();



		LeanTween.scaleX(go2, (go2.transform.localScale * 1.5f).x, 15f).setEase(LeanTweenType.punch);
		LeanTween.scaleY(go2, (go2.transform.localScale * 1.5f).y, 15f).setEase(LeanTweenType.punch);
		LeanTween.scaleZ(go2, (go2.transform.localScale * 1.5f).z, 15f).setEase(LeanTweenType.punch);
	}

	void Update()
	{
		if (Time.unscaledTime > 5f && !set)
		{
			set = true;
			descr.resume();
			Debug.Log("resuming");
		}
	}
}
