using UnityEngine;

/// <summary>
/// Waiting panel shown while a purchase is answered.
/// </summary>
public class NWaiting : MonoBehaviour
{
	public static NWaiting Instance;

	public GameObject panel;

	private void Awake()
	{
		Instance = this;
	}

	public void ShowWaiting()
	{
		panel.SetActive(true);
	}

	public void HideWaiting()
	{
		panel.SetActive(false);
	}
}
