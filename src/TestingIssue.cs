/*
 * Creates two opposing two-second move tweens on this object and pauses both at once. Pressing A
 * resumes the move to 100, and D resumes the move back to zero.
 */
using UnityEngine;

public class TestingIssue : MonoBehaviour
{
	LTDescr lt;
	LTDescr ff;

	int id;
	int fid;

	// Use this for initialization
	void Start()
	{
		LeanTween.init();
		lt = LeanTween.move(gameObject, 100f * Vector3.one, 2f);
		id = lt.id;
		LeanTween.pause(id);

		ff = LeanTween.move(gameObject, Vector3.zero, 2f);
		fid = ff.id;
		LeanTween.pause(fid);
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.A))
		{
			LeanTween.resume(id);
		}
		if (Input.GetKeyDown(KeyCode.D))
		{
			LeanTween.resume(fid);
		}
	}
}
