/*
 * Base popup that animates mainPanel. Show plays a click, activates the panel and scales it from
 * zero to full size over 0.3 s with overshoot. Hide scales it down over 0.4 s and deactivates it
 * once the tween ends. Subclasses may override both.
 */
using UnityEngine;
using UnityEngine.UI;

public class NPopup : MonoBehaviour
{
    [SerializeField] private GameObject banker, mainPanel;

    public virtual void Show()
    {
        print("Show");
        NAudioManager.ButtonClick();
        mainPanel.SetActive(true);
        mainPanel.gameObject.transform.localScale = Vector2.zero;
        LeanTween.scale(mainPanel.GetComponent<RectTransform>(), Vector3.one, 0.3f).setEaseOutBack();
    }

    public virtual void Hide()
    {
        NAudioManager.ButtonBack();
        LeanTween.scale(mainPanel.GetComponent<RectTransform>(), Vector3.zero, 0.4f).setEaseInBack().setOnComplete(() =>
        {
            mainPanel.gameObject.SetActive(false);
        });
    }
}
