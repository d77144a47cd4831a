/*
 * Resizes this object's RectTransform to rec's height plus 150, keeping its width, 0.1 seconds
 * after Start.
 */
using UnityEngine;

public class NSetContentScrollBar : MonoBehaviour {
    public RectTransform rec;

    void Start()
    {
        Invoke("DelaySetHeight", 0.1f);
    }

    void DelaySetHeight()
    {
        gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(gameObject.GetComponent<RectTransform>().sizeDelta.x, rec.sizeDelta.y + 150f);
    }

    void Update()
    {
    }
}
