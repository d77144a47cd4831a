/*
 * Static helpers that animate UI objects with LeanTween: rotation shakes, pop-in and pop-out
 * scaling, horizontal slides off and onto the screen, vertical slides that end with the object
 * hidden, and a stamp effect. Several helpers defer work through KJTime.Add. The static isTween
 * flag is raised by the vertical slide-outs and cleared by a timer after the tween's duration. The
 * slide helpers return early while the object is already tweening.
 */
using UnityEngine;
using UnityEngine.UI;

public class NLeanTween : MonoBehaviour
{

    public static bool isTween = false;

    /// <summary>
    /// Shakes once at once, then schedules the same shake through KJTime with the given delay and
    /// the extra argument 60.
    /// </summary>
    public static void ShakeLoop(GameObject g, float time = 0.1f, float delay = 5.0f)
    {
        NShake(g, time);
        KJTime.Add(() => { NShake(g, time); }, delay, 60);
    }

    public static void Shake(GameObject g, float time = 0.1f, float delay = 5.0f)
    {
        NShake(g, time);
    }

    /// <summary>
    /// Rocks the object around Z to 10, -10, 10, -10 and 10 degrees, then back to 0. Each rotation
    /// starts in the previous one's completion, so with time 0.1 one shake lasts 0.6 seconds.
    /// </summary>
    static void NShake(GameObject g, float time = 0.1f)
    {
        LeanTween.rotateZ(g, 10.0f, time).setOnComplete(() =>
        {
            LeanTween.rotateZ(g, -10.0f, time).setOnComplete(() =>
            {
                LeanTween.rotateZ(g, 10.0f, time).setOnComplete(() =>
                {

                    LeanTween.rotateZ(g, -10.0f, time).setOnComplete(() =>
                    {
                        LeanTween.rotateZ(g, 10.0f, time).setOnComplete(() =>
                        {
                            LeanTween.rotateZ(g, 0.0f, time).setOnComplete(() =>
                            {

                            });
                        });
                    });
                });
            });
        });
    }

    /// <summary>
    /// Starts from zero scale and grows to the given scale (1.1 by default) over 0.25s, then
    /// settles to normal size over another 0.25s. The object needs a RectTransform.
    /// </summary>
    public static void TweenShake(GameObject g, float scale = 1.1f)
    {
        g.transform.localScale = Vector3.zero;

        LeanTween.scale(g.gameObject.GetComponent<RectTransform>(), Vector3.one * scale, 0.25f)
            .setEaseInOutSine()
            .setOnComplete(() =>
            {
                LeanTween.scale(g.gameObject.GetComponent<RectTransform>(), Vector3.one, 0.25f)
                    .setEaseInOutExpo();
            });
    }

    /// <summary>
    /// Pops the object in from zero. With the defaults it reaches 1.4 in 0.25s, then eases back to
    /// 1 in 0.125s (half of Time) with an overshoot.
    /// </summary>
    public static void TweenShowBubble(GameObject g, float bigScale = 1.4f, float Time = 0.25f)
    {
        g.transform.localScale = Vector3.zero;

        LeanTween.scale(g.gameObject.GetComponent<RectTransform>(), Vector3.one * bigScale, Time)
            .setOnComplete(() =>
            {
                LeanTween.scale(g.gameObject.GetComponent<RectTransform>(), Vector3.one, Time * 0.5f)
                    .setEaseOutBack();
            });
    }

    /// <summary>
    /// Shrinks the object to zero over 0.3s with an ease that first pulls slightly outward. The
    /// object stays active.
    /// </summary>
    public static void TweenHideBubble(GameObject g)
    {
        LeanTween.scale(g.gameObject.GetComponent<RectTransform>(), Vector3.zero, 0.3f)
            .setEaseInBack();
    }

    public static void TweenOutRight(GameObject g, float time = 0.6f, System.Action callback = null)
    {
        // Activated before the busy check, so the object becomes visible even when the slide is
        // skipped.
        g.SetActive(true);

        // If any tween is already running on the object, nothing moves and the callback is not
        // called.
        if (LeanTween.isTweening(g)) return;

        if(callback != null)
        {
            // Moves 2000 local units right of wherever the object is now; for example, x 0 ends at
            // x 2000.
            LeanTween.moveLocalX(g, (g.transform.localPosition.x + 2000), time)
            .setEaseInBack()
            .setOnComplete(callback);
        }
        else
        {
            LeanTween.moveLocalX(g, (g.transform.localPosition.x + 2000), time)
            .setEaseInBack();
        }
    }

    public static void TweenOutLeft(GameObject g, float time = 0.6f, System.Action callback = null)
    {
        g.SetActive(true);

        if (LeanTween.isTweening(g)) return;

        if (callback != null)
        {
            LeanTween.moveLocalX(g, (g.transform.localPosition.x - 2000), time)
            .setEaseInBack()
            .setOnComplete(callback);
        }
        else
        {
            LeanTween.moveLocalX(g, (g.transform.localPosition.x - 2000), time)
            .setEaseInBack();
        }
    }

    public static void TweenFromRight(GameObject g, float time = 0.6f, System.Action callback = null)
    {
        g.SetActive(true);

        // Jumps to x 2000 first, so the slide always ends at x 0 whatever the earlier position
        // was. Assigning a Vector2 keeps y but resets local z to 0.
        g.transform.localPosition = new Vector2(2000, g.transform.localPosition.y);

        // The jump to x 2000 has already happened even when this check returns.
        if (LeanTween.isTweening(g)) return;

        if (callback != null)
        {
            LeanTween.moveLocalX(g, 0, time)
            .setEaseOutBack()
            .setOnComplete(callback);
        }
        else
        {
            LeanTween.moveLocalX(g, 0, time)
            .setEaseOutBack();
        }
    }

    public static void TweenFromLeft(GameObject g, float time = 0.6f, System.Action callback = null)
    {
        g.SetActive(true);

        // Same as TweenFromRight, mirrored: it starts from x -2000.
        g.transform.localPosition = new Vector2(-2000, g.transform.localPosition.y);

        if (LeanTween.isTweening(g)) return;

        if (callback != null)
        {
            LeanTween.moveLocalX(g, 0, time)
            .setEaseOutBack()
            .setOnComplete(callback);
        }
        else
        {
            LeanTween.moveLocalX(g, 0, time)
            .setEaseOutBack();
        }
    }

    public static void TweenOutTop(GameObject g, float time = 0.6f, System.Action callback = null)
    {
        g.SetActive(true);

        if (LeanTween.isTweening(g)) return;

        // Raised only when the tween starts, with its reset queued below.
        isTween = true;

        if (callback != null)
        {
            // Moves 500 local units up from the current y.
            LeanTween.moveLocalY(g, (g.transform.localPosition.y + 500), time)
            .setOnComplete(callback);
        }
        else
        {
            LeanTween.moveLocalY(g, (g.transform.localPosition.y + 500), time);
        }

        // Clears isTween and hides the object through CanvasGroup alpha after the same duration as
        // the move. The object ends up moved but invisible, and still active.
        KJTime.Add(() => { isTween = false; }, time);
        HideCanvas(g, time);
    }

    public static void TweenOutButtom(GameObject g, float time = 0.6f, System.Action callback = null)
    {
        g.SetActive(true);

        if (LeanTween.isTweening(g)) return;

        isTween = true;

        if (callback != null)
        {
            // Moves 500 local units down from the current y.
            LeanTween.moveLocalY(g, (g.transform.localPosition.y - 500), time)
            .setOnComplete(callback);
        }
        else
        {
            LeanTween.moveLocalY(g, (g.transform.localPosition.y - 500), time);
        }

        KJTime.Add(() => { isTween = false; }, time);
        HideCanvas(g, time);
    }
    
    /// <summary>
    /// Undoes TweenOutTop and TweenOutButtom. It makes the object visible again at once through
    /// ShowCanvas, then slides it back to the y that NStartPos recorded in Awake.
    /// </summary>
    public static void TweenBackOldPos(GameObject g, float time = 0.6f, System.Action callback = null)
    {
        g.SetActive(true);
        ShowCanvas(g);

        print("TweenBackOldPos");

        if (LeanTween.isTweening(g)) return;

				print("NStartPos");
				
        NStartPos startPos = null;
        // Without an NStartPos component, oldPos stays zero and the object slides to local y 0.
        Vector3 oldPos = Vector3.zero;
        if (g.GetComponent<NStartPos>() != null)
        {
            startPos = g.GetComponent<NStartPos>();
            oldPos = startPos.oldPos;
        }

        if (callback != null)
        {
            // Only y is animated; x keeps its current value.
            LeanTween.moveLocalY(g, oldPos.y , time)
            .setOnComplete(callback);
        }
        else
        {
            LeanTween.moveLocalY(g, oldPos.y, time);
        }
    }

    /// <summary>
    /// After the given delay, sets CanvasGroup alpha to 0 and adds a CanvasGroup if the object has
    /// none. This hides the visuals while the GameObject stays active.
    /// </summary>
    public static void HideCanvas(GameObject g, float time = 0.0f)
    {
        KJTime.Add(()=>
        {
            CanvasGroup CGroup;
            if(g.GetComponent<CanvasGroup>() == null)
            {
                CGroup = g.AddComponent<CanvasGroup>();
            }
            else
            {
                CGroup = g.GetComponent<CanvasGroup>();
            }
            CGroup.alpha = 0;
        }, time);
    }

    /// <summary>
    /// Sets alpha to 1 at once and adds a CanvasGroup when one is missing.
    /// </summary>
    public static void ShowCanvas(GameObject g, float time = 0.0f)
    {
        CanvasGroup CGroup;
        if (g.GetComponent<CanvasGroup>() == null)
        {
            CGroup = g.AddComponent<CanvasGroup>();
        }
        else
        {
            CGroup = g.GetComponent<CanvasGroup>();
        }
        CGroup.alpha = 1;
    }


    /// <summary>
    /// Remembers the image's local position and shifts it 1000 units right and up. After 1.5s it
    /// shows the image at seven times normal scale, slides it back to the remembered spot while
    /// shrinking it to normal over 0.5s, and plays the stamp sound.
    /// </summary>
    public static void StamCompleteLevel(GameObject completedImage)
    {
        Vector3 oldPos = completedImage.gameObject.transform.localPosition;
        completedImage.gameObject.transform.localPosition = new Vector3(completedImage.gameObject.transform.localPosition.x + 1000, completedImage.gameObject.transform.localPosition.y + 1000, completedImage.gameObject.transform.localPosition.z);
        KJTime.Add(()=>
        {
            completedImage.gameObject.SetActive(true);
            completedImage.gameObject.transform.localScale = new Vector3(7.0f, 7.0f, 7.0f);
            LeanTween.moveLocal(completedImage.gameObject, oldPos, 0.5f);
            LeanTween.scale(completedImage.gameObject, Vector3.one, 0.5f);

            NAudioManager.StampThemeClear();
        }, 1.5f);
    }

    /// <summary>
    /// Tweens the object's color to transparent white, then deactivates the object once the fade
    /// completes.
    /// </summary>
    public static void FadeOut(GameObject g , float time = 1.0f)
    {
        LeanTween.color(g.GetComponent<RectTransform>(), new Color(1, 1, 1, 0), time).setOnComplete(()=> 
        {
            g.SetActive(false);
        });
    }

    void Update()
    {
    }
}
