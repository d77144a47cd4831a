/*
 * Plays two LeanTween sequences at start. cube1 scales to 3 over 0.1 s, then to 5.6 over 0.2 s. At
 * the same pace, the light's range rises from 8 to 12 and falls back.
 */
using UnityEngine;
using UnityEngine.UI;

public class Testing243 : MonoBehaviour
{
	public GameObject cube1;
	public Light light;

	public RectTransform imageRectTransform;

	// Use this for initialization
	void Start()
	{
		LeanTween.sequence(true)
					.append(LeanTween.scale(cube1, Vector3.one * 3, 0.1f))
					.append(LeanTween.scale(cube1, Vector3.one * 5.6f, 0.2f));

		LeanTween.sequence(true)
					.append(LeanTween.value(light.gameObject, (float f) => { light.range = f; }, 8, 12f, 0.1f))
					.append(LeanTween.value(light.gameObject, (float f) => { light.range = f; }, 12, 8f, 0.2f));
	}

	// Update is called once per frame
	void Update()
	{
	}
}
