/*
 * Registers itself as the static Instance on Awake, so any caller can run the coin-collect
 * animation held by its itemIAP.
 */
using UnityEngine;

public class ExtraWordCoinRun : MonoBehaviour
{
    public NIAPItem itemIAP;

    public Animator wordCollectAnimation;

    Vector3 oldPos;

    public static ExtraWordCoinRun Instance;

    void Awake()
    {
        Instance=this;
    }

    void Start()
    {
        oldPos = gameObject.transform.localPosition;
    }

    public void CollectCoin()
    {
        itemIAP.AnimationCollectCoin(null);

    }
}
