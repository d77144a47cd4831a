/*
 * Drives the in-level header: coin and total-star labels from NProfileManager, the per-level star
 * counter and the combo chain. From the second DeployCombo call on, it plays a praise sound,
 * spawns a combo prefab and, unless isPass is true, a flying star whose own Start saves the new
 * total. GetStar adds stars and counts the label up. CollectStarWhenComplete flies each level star
 * to the total, counts the label down, and resets the combo and the level count. Instance is set
 * in Awake, so other scripts can reach it from their Start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Networking;

public class NHeaderMain : MonoBehaviour {

    /// <summary>
    /// PlayerPrefs key for this level's star count, written by GetStar and NStarRunEffect.
    /// </summary>
    public string keySave = "";

    public Text t_coin, t_totalStar, t_gameStar;
    public GameObject g_coin, g_star;

    public GameObject starPrefab, comboPrefab, starImage;

    public GameObject comboPrefabConnect, starPrefabConnect;

    public static NHeaderMain Instance;

    public bool isConnectMode = false;
    /// <summary>
    /// When both modes are set, hidden mode wins in every prefab and jump-power choice below
    /// because it is checked last.
    /// </summary>
    public bool isHiddenMode = false;

    public GameObject pt1, ct1, pt2, ct2;

    public int gameStar;

    /// <summary>
    /// NComboStar and NStarRunEffect read this in their Start, which runs after DeployCombo's
    /// increment, so they see the raised value.
    /// </summary>
    public int comboCount;

    public GameObject targetAllStar;
    public GameObject starCompletePrefab;

    List<GameObject> poolCombo = new List<GameObject>();


    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        UpdateUIAndSave();
    }

    /// <summary>
    /// Refreshes the same labels as UpdateUI but ends with NProfileManager.Save instead of
    /// SaveLocal.
    /// </summary>
    public void UpdateUIAndSave()
    {
        if(t_coin != null)
            t_coin.text = NProfileManager.Instance.coin.ToString();
        if (t_totalStar != null)
            t_totalStar.text = NProfileManager.Instance.totalStar.ToString();

        NProfileManager.Instance.Save();
    }

    public void UpdateUI()
    {
        if (t_coin != null)
            t_coin.text = NProfileManager.Instance.coin.ToString();
        if (t_totalStar != null)
            t_totalStar.text = NProfileManager.Instance.totalStar.ToString();

        NProfileManager.Instance.SaveLocal();
    }

    public void SaveData()
    {
        NProfileManager.Instance.Save();
    }

    public void Hide()
    {
        NLeanTween.TweenOutTop(g_coin, 0.6f);
        NLeanTween.TweenOutTop(g_star, 0.6f);
    }


    public void Show()
    {
        NLeanTween.TweenBackOldPos(g_coin, 0.6f);
        NLeanTween.TweenBackOldPos(g_star, 0.6f);
    }

    public void AddStar(int starAdd = 1)
    {
    }

	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a key never written, so a level with no saved stars starts
	/// at 0, and later GetStar calls add on top of this value.
	/// </summary>
	public void ShowSaveGameStar(string key)
	{
		print("ShowSaveGameStar"+key);
		int saveGameStar = PlayerPrefs.GetInt(key);
		print("saveGameStar"+saveGameStar);
		this.gameStar = saveGameStar;
		t_gameStar.text = saveGameStar.ToString();
	}

    public void DeployCombo(bool isPass = false)
    {
        // With comboCount at 0 the call only raises it to 1. Counts 1 to 5 pick the five named
        // sounds, and anything higher picks Outstanding.
        if(comboCount >= 1)
        {
            switch (comboCount)
            {
                case 1:
                    NSoundManager.PlaySound(NSoundManager.SoundName.Good);
                    break;
                case 2:
                    NSoundManager.PlaySound(NSoundManager.SoundName.Great);
                    break;
                case 3:
                    NSoundManager.PlaySound(NSoundManager.SoundName.Excellent);
                    break;
                case 4:
                    NSoundManager.PlaySound(NSoundManager.SoundName.Amazing);
                    break;
                case 5:
                    NSoundManager.PlaySound(NSoundManager.SoundName.Unbelievable);
                    break;
                default:
                    NSoundManager.PlaySound(NSoundManager.SoundName.Outstanding);
                    break;
            }

            GameObject combo = comboPrefab;
            if (isConnectMode)
            {
                combo = comboPrefabConnect;
            }
            if (isHiddenMode)
            {
                combo = comboPrefab;
            }
            // Spawned under the header. Its NComboStar reads comboCount in Start, after the
            // increment below, so a call made at count 1 shows the sprite for 2.
            Instantiate(combo, this.transform);
            if (!isPass)
            {
                DeployAndRunStar();
            }
        }
        comboCount++;
    }

    public void ResetCombo()
    {
        comboCount = 0;
    }

    /// <summary>
    /// Spawns the flying star at pt1 labelled with the current count, so count 3 reads "+ 3". It
    /// lifts the star 100 units and appends pt2 to its path before playing it. When the path ends,
    /// a 0.15 s move snaps it to pt2, plays the star sound and hides it.
    /// </summary>
    public void DeployAndRunStar()
    {
        GameObject star = starPrefab;
        if (isConnectMode)
        {
            star = starPrefabConnect;
        }
        if (isHiddenMode)
        {
            star = starPrefab;
        }

        print("DeployAndRunStar");
        GameObject starObj = Instantiate(star, this.gameObject.transform);
        NStarRunEffect starEffect = starObj.GetComponent<NStarRunEffect>();
        starEffect.t_star.text = "+ " + comboCount.ToString();
        starObj.transform.position = pt1.transform.position;

        LeanTween.moveLocalY(starObj, pt1.transform.localPosition.y + 100, 0.5f);
        starEffect.tween.wps.Add(pt2.transform.position);
        starEffect.tween.tween.OnComplete(()=>{
            starEffect.transform.DOMove(pt2.transform.position, 0.15f).OnComplete(() =>
            {
                NAudioManager.Star();
                starEffect.gameObject.SetActive(false);
            });
        });


        starEffect.tween.DOPlay();
    }

    /// <summary>
    /// gameStar rises by count at once, while the label rises by one inside a callback handed to
    /// KJTime.Add with 0.1 and count. The label is parsed with int.Parse, so it must hold a plain
    /// integer. With isNosave false the total is saved under keySave; NStarRunEffect passes true
    /// because its Start already saved it.
    /// </summary>
    public void GetStar(int count,bool isNosave = false)
    {
        int _count = count;
        if (count == 0)
        {
            return;
        }
        gameStar = gameStar + count;

        KJTime.Add(() =>
        {
            _count--;
            t_gameStar.text = (int.Parse(t_gameStar.text)+1).ToString();
            NAudioManager.Star();

            NLeanTween.TweenShowBubble(starImage, 1.4f, 0.25f);
        }, 100*0.001f, count);

        print("keySaveStart " + keySave);
        if(!isNosave)
            PlayerPrefs.SetInt(keySave, gameStar);
    }

    /// <summary>
    /// Jump power is 0 by default, 0.5 in connect mode and 2 in hidden mode. The callback handed to
    /// KJTime with 0.15 and gameStar spawns a star at starImage and jumps it twice to targetAllStar
    /// over 0.35 s. It then calls NProgressComplete.CollectTotalStar, hides the star, and lowers
    /// the label by one.
    /// </summary>
    public void CollectStarWhenComplete()
    {

        float jumpPower = 0;
        if (isConnectMode)
        {
            jumpPower = 0.5f;
        }
        if (isHiddenMode)
        {
            jumpPower = 2f;
        }
        if (gameStar != 0)
        {
            KJTime.Add(() =>
            {
                GameObject starObj = Instantiate(starCompletePrefab, starImage.gameObject.transform);
                starObj.transform.position = starImage.gameObject.transform.position;

                starObj.transform.DOJump(targetAllStar.transform.position, jumpPower, 2, 350.0f * 0.001f).OnComplete(() => {
                    NProgressComplete.Instance.CollectTotalStar();
                    starObj.SetActive(false);
                });

                t_gameStar.text = (int.Parse(t_gameStar.text) - 1).ToString();
            }, 150*0.001f, gameStar);


            Instance.ResetCombo();
        }
        else
        {
            Instance.ResetCombo();
        }

        // gameStar is an int, already read when it was passed to KJTime.Add, so clearing it here
        // does not change the scheduled count.
        Instance.gameStar = 0;

    }
}
