/*
 * Shows each game mode's level progress on the main menu and, when RunStar is called, plays a star
 * that flies to a mode's target. SetUI reads the NProfileManager singleton, so that singleton must
 * already exist. RunStar chains LeanTween animations through two nested KJTime.Add callbacks, and
 * those callbacks share the fields indexComplete and _target.
 */
using UnityEngine;
using UnityEngine.UI;

public class NMainMenuUI : MonoBehaviour
{
    public Text t_levelHidden, t_levelConnect, t_levelSearch, t_levelCrossword;
	public GameObject[] target;
	public static NMainMenuUI Instance;
	public ParticleSystem starExplode;
	/// <summary>
	/// RunStar's delayed callbacks read this field rather than a copy of their own, so a second
	/// RunStar before they run redirects the first star as well.
	/// </summary>
	int indexComplete;
	public GameObject starPanelPrefab;
    public GameObject BG;
	void Awake()
	{
		Application.runInBackground = false;
		Instance = this;
	}


	void Start()
	{
		SetUI();
	}

	public void SetUI()
	{
        // The text is current/maximum; for example, level 12 of 500 shows 12/500.
        t_levelHidden.text = NProfileManager.Instance.levelHidden.ToString()+"/"+NProfileManager.Instance.maxLevelHidden;
        t_levelConnect.text = NProfileManager.Instance.levelConnect.ToString() + "/" + NProfileManager.Instance.maxLevelConnect;
        t_levelCrossword.text = "Soon!";
        t_levelSearch.text = "Soon!";
	}

	Vector3 _target;
	public void RunStar(int index)
	{
		var starHomeObject = Instantiate(starPanelPrefab) as GameObject;
		starHomeObject.transform.SetParent(BG.transform);
		starHomeObject.transform.localScale = Vector3.one;
		var starHome = starHomeObject.GetComponent<NStarHome>();

		starHomeObject.transform.position = Vector3.zero;
		starHomeObject.transform.position = new Vector3(-starHome.star.transform.position.x,0, 0);

		indexComplete = index;
		float speed = 0.5f;
		int count = 4;
		float delay = 1;
		float delay2 = 3f;
		// With these values the spin and the move each take 0.5 × 4 = 2 seconds, after a 1 second
		// delay.
		float totalTime = speed * count;
		starHome.starPanel.SetActive(true);
		LeanTween.rotateAround(starHome.effect,Vector3.forward,360,totalTime+delay+delay2).setRepeat(count);

		KJTime.Add(() =>
		{
			_target = target[indexComplete].transform.position;
			LeanTween.rotateAround(starHome.starPanel, Vector3.forward, 360, speed).setRepeat(count).setDelay(delay);
			// The x target adds the panel's current x to the target's x, while y and z are the
			// target's own.
			LeanTween.move(starHome.starPanel, new Vector3(_target.x+starHome.starPanel.transform.position.x,_target.y,_target.z), totalTime).setDelay(delay);
			LeanTween.scale(starHome.star, Vector3.one, totalTime).setDelay(delay);
			KJTime.Add(() =>
				{
					starHomeObject.transform.SetParent(target[indexComplete].transform.parent.transform);
					this.starExplode.gameObject.transform.position = _target;
					this.starExplode.Play();
					starHome.effect.gameObject.SetActive(false);
					starHome.GetComponent<Canvas>().overrideSorting = false;
					NAudioManager.Level_Clear();
				}, totalTime+delay, 1);
		}, delay2, 1);
	}

	public void MoveDelay()
	{
		
	}

}
