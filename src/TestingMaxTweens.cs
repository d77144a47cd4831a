/*
 * Limits LeanTween to 20 tweens, then spawns one cube per frame until 20 are moving. Estimated
 * time keeps them running while timeScale is forced to zero.
 */
using UnityEngine;

public class TestingMaxTweens : MonoBehaviour
{
	int tweenIter;

	// Use this for initialization
	void Awake()
	{
		LeanTween.init(20);
	}
	// Update is called once per frame
	void Update()
	{
		if (tweenIter < 20)
		{
			GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
			Destroy (cube.GetComponent(typeof(BoxCollider) ) );
			LeanTween.moveX(cube, 100, 2f).setUseEstimatedTime(true).setOnComplete(() => { Debug.Log("finishes Time:"+Time.timeScale); }).setDelay(0.1f);
			tweenIter++;
		}
		Time.timeScale = 0f;
	}
}
