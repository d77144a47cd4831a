using UnityEngine;

/// <summary>
/// Records the local position at Awake for TweenBackOldPos to return to.
/// </summary>
public class NStartPos : MonoBehaviour
{
	public Vector3 oldPos;

	void Awake()
	{
		oldPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
