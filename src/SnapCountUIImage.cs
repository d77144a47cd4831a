/*
 * Highlights one snap-count image with activeColor and 1.4x scale, resetting all others; Awake
 * exposes the latest instance statically.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SnapCountUIImage : MonoBehaviour
{
    public static SnapCountUIImage Instance;
    public List<Image> listImageCountSnap = new List<Image>();
    public Color activeColor;
    public Color deactiveColor;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// An index outside 0 to Count - 1, such as -1, leaves every image deactivated.
    /// </summary>
    public void SetActiveUI(int index)
    {
        for(int i = 0; i < listImageCountSnap.Count; ++i)
        {
            if (index == i)
            {
                listImageCountSnap[i].color = activeColor;
                listImageCountSnap[i].transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
            }
            else
            {
                listImageCountSnap[i].transform.localScale = Vector3.one;
                listImageCountSnap[i].color = deactiveColor;
            }
        }
    }
}
