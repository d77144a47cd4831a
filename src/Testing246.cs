/*
 * Moves this object to x 5 over two seconds and passes "hi" to tweenFinished on completion, where
 * it is cast back to a string.
 */
using System;
using UnityEngine;

public class Testing246 : MonoBehaviour
{
	public GameObject tweenAlpha;
	public float gameScale = 1.0f;
	float nextElapsed = 0;

	// Use this for initialization
	void Start()
	{
		System.Object myParam = "hi";
		LeanTween.moveX(gameObject, 5.0f, 2.0f).setOnComplete(tweenFinished, myParam);
	}

	void tweenFinished(object obj)
	{
		string myStr = obj as string;
	}
}
