/*
 * Gives a UI Button a press animation and a click sound. Start registers two listeners on the
 * Button on the same object. Each click then runs a three-step LeanTween scale bounce and plays a
 * sound through NAudioManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class NAnimationButton : MonoBehaviour
{
    public enum SoundType
    {
        ButtonClick,
        ButtonClose,
        Button_Hint,
        Button_Refresh,
        Button_Bonus
    }

    public SoundType soundType;

    /// <summary>
    /// Length of each of the three scale steps, so one full bounce lasts 0.375 seconds.
    /// </summary>
    float time = 0.125f;

    // Use this for initialization
    void Start ()
    {
        // Needs a Button and a RectTransform on the same GameObject.
        GetComponent<Button>().onClick.AddListener(TweenBubble);
        GetComponent<Button>().onClick.AddListener(PlaySoundClick);
    }

    void TweenBubble()
    {
        // Scales up to 1.05, then down to 0.9, then back to 1. Each step starts only when the
        // previous one completes.
        LeanTween.scale(GetComponent<RectTransform>(), Vector3.one * 1.05f, time).setOnComplete(() =>
        {
            LeanTween.scale(GetComponent<RectTransform>(), Vector3.one * 0.9f, time).setOnComplete(() =>
            {
                LeanTween.scale(GetComponent<RectTransform>(), Vector3.one, time).setOnComplete(() =>
                {
                });
            });
        });
    }

    void PlaySoundClick()
    {
        // Objects with one of these exact names play the back sound whatever soundType is set to,
        // so for them the field has no effect.
        if (gameObject.name == "BackButton" || gameObject.name == "Back" || gameObject.name == "Close" || gameObject.name == "back" || gameObject.name == "close")
        {
            NAudioManager.ButtonBack();
        }
        else
        {
            if (soundType == SoundType.ButtonClick)
            {
                NAudioManager.ButtonClick();
            }
            else if (soundType == SoundType.ButtonClose)
            {
                NAudioManager.ButtonBack();
            }
            else if (soundType == SoundType.Button_Hint)
            {
                NAudioManager.Button_Hint();
            }
            else if (soundType == SoundType.Button_Refresh)
            {
                NAudioManager.Button_Refresh();
            }
            else if (soundType == SoundType.Button_Bonus)
            {
                NAudioManager.Button_Bonus();
            }
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
}
