/*
 * Drives the stats panel through NWordMain's isTween lock and currentUI, the same way as the
 * settings panel. Show first empties every progress bar through NStatsData. NWordMain then moves
 * its buttons out and runs TweenIn, which slides the panel in from the right. SetEndTween runs at
 * the end of each slide: it calls any stored callback once and starts the bars filling from the
 * profile levels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class NStats : MonoBehaviour {
    public GameObject mainPanel;
    public static NStats Instance;

    public System.Action callback;

    void Awake()
    {
        Instance = this;
    }

    public void Show()
    {
        if (NWordMain.Instance.isTween) return;
        if (NWordMain.Instance.currentUI == NWordMain.UIType.stats) return;

        // Resets first so the bars start empty and fill up again when the slide ends.
        NStatsData.Instance.Reset();

        NWordMain.Instance.TweenButtonOut(TweenIn, NWordMain.UIType.stats);
        NWordMain.Instance.currentUI = NWordMain.UIType.stats;
    }

    public void TweenIn()
    {
        NLeanTween.TweenFromRight(mainPanel, 0.6f, SetEndTween);
    }

    public void TweenOutRight(System.Action callback = null)
    {
        if (NWordMain.Instance.isTween) return;
        if (NWordMain.Instance.currentUI != NWordMain.UIType.stats) return;
        NWordMain.Instance.isTween = true;

        this.callback = callback;
        NLeanTween.TweenOutRight(mainPanel, 0.6f, SetEndTween);
    }

    public void TweenOutLeft(System.Action callback = null)
    {
        if (NWordMain.Instance.isTween) return;
        if (NWordMain.Instance.currentUI != NWordMain.UIType.stats) return;
        NWordMain.Instance.isTween = true;

        this.callback = callback;
        NLeanTween.TweenOutLeft(mainPanel, 0.6f, SetEndTween);
    }

    public void SetEndTween()
    {
        if (callback != null)
        {
            callback();
            // Set again after the callback so the lock holds until the delayed check below.
            NWordMain.Instance.isTween = true;
            callback = null;
        }

        NStatsData.Instance.RunProgress();

        // Keeps isTween true 0.7s past the end of the slide to swallow late taps; back on the main
        // menu its own slide-in clears it.
        KJTime.Add(() => { if (NWordMain.Instance.currentUI != NWordMain.UIType.main) NWordMain.Instance.isTween = false; }, 0.7f, 1);
    }

    void Update()
    {
    }
}
