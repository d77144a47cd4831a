/*
 * Animates the end-of-level progress bar toward a bonus of targetBonus stars and the gift that
 * opens when the bar fills, keeping progress and totals in NProfileManager. Run shows the stored
 * progress and schedules SetData, which adds the bonus and starts AnimationProgress ticking
 * through KJTime. Each tick grows the bar, and a full bar leads to ShakeGift, OpenGift,
 * CollectCoin and finally Reset, which empties the progress again. The shared isEnd flag keeps the
 * gift sequence from starting twice for one fill.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Xml.Serialization;
using UnityEngine.UI;

public class NProgressComplete : MonoBehaviour
{
    public static NProgressComplete Instance;
    public Text starAndtarget;
    public Text starCount_t;
    public Text t_totalStarEnd;
    public Image progress;
    public Image gift;
    public Image giftTop;
    public Image i_totalStar;
    public NIAPItem itemIAP;

    public GameObject[] hideObject;
    public GameObject coinEffect;
    public GameObject radialShine;
    public GameObject totalStar;
    public GameObject starPrefab;
    public GameObject startPos;
    public GameObject targetPos;
    public bool isShowReview;
    /// <summary>
    /// Progress after the bonus is added, which AnimationProgress fills toward.
    /// </summary>
    int currentStar;

    int targetBonus = 10;
    /// <summary>
    /// Set when the bar reaches full and cleared by OpenGift or Run, so ShakeGift fires once per
    /// fill.
    /// </summary>
    bool isEnd;
    Vector3 oldPos;

    private void Awake()
    {
        Instance = this;
    }

    public void SetUp()
    {
        print("NProgressComplete");
        
        oldPos = gameObject.transform.localPosition;
        totalStar.SetActive(true);
        // Shows the total from before this level's stars are added two lines below, so that
        // CollectTotalStar can count it up one star at a time.
        t_totalStarEnd.text = NProfileManager.Instance.totalStar + "";
        // A bar already at or past the target, with its gift given earlier, is emptied before a
        // new bonus is added.
        if (NProfileManager.Instance.bonusStarProgress >= targetBonus)
        {
            NProfileManager.Instance.bonusStarProgress = 0;
            starAndtarget.text = (NProfileManager.Instance.bonusStarProgress) + "/" + targetBonus;
        }
        NProfileManager.Instance.totalStar += NHeaderMain.Instance.gameStar;
        NProfileManager.Instance.Save();
    }
    public void Reset()
    {
        NProfileManager.Instance.bonusStarProgress = 0;
        NProfileManager.Instance.Save();
        progress.fillAmount = 0;
        starAndtarget.text = (NProfileManager.Instance.bonusStarProgress) + "/" + targetBonus;
        starCount_t.text = "";
        // Moves the gift lid back 80 units on each axis, undoing the 50 from OpenGift and the 30
        // from CollectCoin.
        LeanTween.moveLocal(giftTop.gameObject, new Vector2(giftTop.gameObject.transform.localPosition.x - 80, giftTop.gameObject.transform.localPosition.y - 80), 0.5f);
        LeanTween.rotateZ(giftTop.gameObject,0f,0.5f);
    }
    public void Run(int bonus)
    {
        KJ.VoidDelegate animationStar = () =>
        {
            SetData(bonus);
        };
        KJTime.Add(animationStar, 0.25f, 1);
        
        starAndtarget.text = (NProfileManager.Instance.bonusStarProgress) + "/" + targetBonus;
        progress.fillAmount = (float)NProfileManager.Instance.bonusStarProgress / (float)targetBonus;
        starCount_t.text = "";
        // Stops any progress animation still running from an earlier call, so two of them do not
        // advance the bar at once.
        KJTime.Remove(AnimationProgress);
        isEnd = false;
    }

    public void SetData(int bonus)
    {
        totalStar.SetActive (true);
        progress.fillAmount = (float)NProfileManager.Instance.bonusStarProgress / (float)targetBonus;
        // Stores the star count from before the bonus, so that AnimationProgress can tell when the
        // bar crosses another whole star.
        oldStarProgess = NProfileManager.Instance.bonusStarProgress;
        NProfileManager.Instance.bonusStarProgress += bonus;
        currentStar = NProfileManager.Instance.bonusStarProgress;
        
        KJTime.Add(NHeaderMain.Instance.CollectStarWhenComplete,2f,1);

        HideGameObject();
        // With a bonus, the hidden objects return after the 3.5 s animation. Without one, they
        // return after 1 s and nothing else runs.
        float time = bonus != 0 ? 3.5f : 1f;
        KJTime.Add(ShowGameObject, time, 1);
        if (bonus == 0)
            return;
        NLeanTween.TweenShowBubble(starCount_t.gameObject, 1.4f, 0.25f);
        
        coinEffect.SetActive(false);

        // AnimationProgress keeps running through KJTime until OpenGift or Run removes it.
        KJTime.Add(AnimationProgress, 0.03f, 1500);
    }

    int oldStarProgess = 0;
    public void AnimationProgress()
    {
        // Target as a percentage. With currentStar 7, it is 70, reached after 35 steps of 0.02
        // from an empty bar.
        float target = ((float)currentStar/targetBonus) * 100;

        int count = Mathf.FloorToInt(progress.fillAmount * targetBonus);

        // Advances oldStarProgess by only one per tick, so each whole star crossed gets its own
        // bubble and save.
        if(count > oldStarProgess)
        {
            oldStarProgess++;
            NLeanTween.TweenShowBubble(starCount_t.gameObject, 1.4f, 0.25f);
            NHeaderMain.Instance.UpdateUIAndSave();
        }
        starAndtarget.text = (count) + "/" + targetBonus;



        if (progress.fillAmount * 100 < target)
        {
            progress.fillAmount = progress.fillAmount + 0.02f;
        }
        else
        {
            starAndtarget.text = (currentStar) + "/" + targetBonus;
        }
        // A full bar starts the gift sequence once. isEnd blocks repeats on later ticks.
        if(progress.fillAmount == 1 && !isEnd)
        {
            isEnd = true;
            ShakeGift();
        }
    }
    void AnimationStar()
    {
        totalStar.SetActive(true);
        GameObject star = Instantiate(starPrefab);
        star.transform.SetParent(startPos.transform);
        star.transform.localPosition = Vector3.zero;
        star.transform.localScale = Vector3.one;

        LeanTween.move(star, targetPos.transform.position, 0.2f).setOnComplete(() => {
            NLeanTween.TweenShowBubble(targetPos, 1.4f, 0.1f);

            Destroy(star);
        });
    }
    public void HideGameObject()
    {
        for(int i=0;i<hideObject.Length;i++)
        {
            hideObject[i].SetActive(false);
        }
    }
    public void ShowGameObject()
    {
        for (int i = 0; i < hideObject.Length; i++)
        {
            hideObject[i].SetActive(true);
        }
        NReview.Instance.ShowRateUs();
    }

    void ShakeGift () {

        AlteVex.PlaySoundGameClips("7.SplashArrive");
        ShakeGiftLoop();
        KJTime.Add(OpenGift, 1.5f, 1);
    }

    public void OpenGift()
    {
        // Does nothing unless the bar reached full since the last open.
        if (!isEnd)
            return;

        KJTime.Remove(ShakeGiftLoop);
        KJTime.Remove(AnimationProgress);
        isEnd = false;
        coinEffect.SetActive(true);
        radialShine.transform.localRotation = Quaternion.identity;
        // Spins the shine half a turn, then tilts the lid and lifts it 50 units on each axis.
        LeanTween.rotateZ(radialShine, 180f, 3f);

        //Tween 3D Gift
        LeanTween.moveLocal(giftTop.gameObject, new Vector2(giftTop.gameObject.transform.localPosition.x + 50, giftTop.gameObject.transform.localPosition.y + 50f ), 0.1f);
        LeanTween.rotateZ(giftTop.gameObject,-30f,0.1f);
        KJTime.Add(CollectCoin,1.5f,1);
    }

    void CollectCoin()
    {
        coinEffect.SetActive(false);
        // Lifts the lid another 30 units, 80 in all, which Reset later subtracts.
        LeanTween.moveLocal(giftTop.gameObject, new Vector2(giftTop.gameObject.transform.localPosition.x + 30, giftTop.gameObject.transform.localPosition.y + 30f), 0.5f);
        LeanTween.rotateZ(giftTop.gameObject, -30f, 0.5f);

        itemIAP.AnimationCollectCoin();
        KJTime.Add(Reset, 2f, 1);


    }
    void ShakeGiftLoop()
    {
        NLeanTween.Shake(gift.gameObject, 0.1f, 5f);
    }

    public void CollectTotalStar()
    {
        NAudioManager.Star();
        // Counts the displayed total up by one per star, starting from the value SetUp wrote.
        t_totalStarEnd.text = (int.Parse(t_totalStarEnd.text) + 1) + "";
        NLeanTween.TweenShowBubble(i_totalStar.gameObject, 1.4f, 0.25f);
    }



    
}
