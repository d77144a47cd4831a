/*
 * Shows a button's star from PlayerPrefsX flags keyed by name. The star stays hidden until the end
 * flag is set. On the first Start after that, it records firstTime and asks NMainMenuUI to
 * RunStar(index), and later starts show it directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class NMainMenuBtn : MonoBehaviour
{
	public GameObject star;
	public string name;
	public int index;
	bool endMode,firstTime;

	void Awake()
	{
		endMode = PlayerPrefsX.GetBool("end"+name,false);
		firstTime = PlayerPrefsX.GetBool("firstTime"+name,false);
	}


	void Start()
	{
		if ( endMode == false)
		{
			star.SetActive(false);
		}
		else
		{
			if ( firstTime == false)
			{
				star.SetActive(false);
				PlayerPrefsX.SetBool("firstTime"+name,true);
					NMainMenuUI.Instance.RunStar(index);
			}
			else
			{
				star.SetActive(true);
			}
		}
	}

	void Update()
	{}
}
