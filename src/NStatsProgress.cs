/*
 * Animates one stats bar from empty up to the player's share of the maximum level, with the level
 * label counting up alongside. SetData stores the level and schedules AnimationProgress through
 * KJTime every 0.03s. Each tick adds 0.02 to the fill until it reaches the target, then removes
 * itself. Reset stops the ticks and clears the bar, the label and the star.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NStatsProgress : MonoBehaviour {
    public enum GameType
    {
        hidden,
        connect,
        search,
        cross
    }

    public Text level;
    public Image progress;

    public Image start;

    private int _level;

    bool isEnd = false;

    private int maxLevel = 0;

    public static NStatsProgress Instance;

    public GameType gameType;

    void Awake()
    {
        Instance = this;
    }

    private int MaxLevel()
    {
        // Hidden and connect use the profile's maximums; every other mode uses 150.
        if (gameType == GameType.hidden) return NProfileManager.Instance.maxLevelHidden;
        else if (gameType == GameType.connect) return NProfileManager.Instance.maxLevelConnect;
        else return 150;
    }

    public void Reset()
    {
        start.gameObject.transform.localScale = Vector2.zero;
        maxLevel = MaxLevel();
        level.text = string.Empty;
        progress.fillAmount = 0;

        KJTime.Remove(AnimationProgress);

        isEnd = false;
    }

    public void SetData(int level)
    {
        _level = level;
        progress.fillAmount = 0;

        KJTime.Add(AnimationProgress, 0.03f, 1000);
    }

    public void AnimationProgress()
    {
        // At level 75 of 150, percent is 50, so the fill climbs in 0.02 steps for about 25 ticks,
        // roughly 0.75s.
        float percent = ((float)_level / MaxLevel()) * 100.0f;
        float shownLevel = Mathf.FloorToInt(progress.fillAmount * MaxLevel());

        if(shownLevel >= _level)
        {
            shownLevel = _level;
        }

        level.text = shownLevel + "/" + maxLevel;

        if (progress.fillAmount * 100.0f < percent )
        {
            progress.fillAmount += 0.02f;
        }
        else
        {
            level.text = _level + "/" + maxLevel;
            KJTime.Remove(AnimationProgress);
        }

        // The star pops in only when the bar is completely full, and isEnd blocks repeats until
        // Reset.
        if (progress.fillAmount == 1.0f && !isEnd)
        {
            isEnd = true;
            ShowStart();
        }
    }

    private void ShowStart()
    {
        NLeanTween.TweenShowBubble(start.gameObject, 1.4f, 0.25f);
    }
}
