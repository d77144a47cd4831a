/*
 * Tweens a color from red to green over one second and logs each update with the first entry of
 * its parameter array, "2".
 */
using UnityEngine;

public class TestingColorTweening : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		LeanTween.value(gameObject, Color.red, Color.green, 1f).setOnUpdate(OnTweenUpdate).setOnUpdateParam(new object[] { "" + 2 });
	}

	void OnTweenUpdate(Color update, object obj)
	{
		object[] param = obj as object[];
		Debug.Log("update:" + update + " obj:" + param[0]);
	}
}
