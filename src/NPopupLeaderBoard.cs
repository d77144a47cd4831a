/*
 * Opens and closes the leaderboard popup. Show refreshes NLeaderBoard, plays the click sound and
 * scales the panel up from zero over 0.3 seconds. Hide shrinks it over 0.4 seconds and deactivates
 * it only when that tween completes.
 */
using UnityEngine;

public class NPopupLeaderBoard : MonoBehaviour
{
    [SerializeField] GameObject banker;
    [SerializeField] private GameObject mainPanel;

    public virtual void Show()
    {
        print("Show");
        NLeaderBoard.Instance.OpenLeaderBoard();
        NAudioManager.ButtonClick();
        mainPanel.SetActive(true);
        mainPanel.gameObject.transform.localScale = Vector2.zero;
        LeanTween.scale(mainPanel.GetComponent<RectTransform>(), Vector3.one, 0.3f).setEaseOutBack();
    }

    public virtual void Hide()
    {
        LeanTween.scale(mainPanel.GetComponent<RectTransform>(), Vector3.zero, 0.4f).setEaseInBack()
            .setOnComplete(() =>
            {
                mainPanel.gameObject.SetActive(false);
            });
    }
}
