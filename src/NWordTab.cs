/*
 * Tints a tab from a looping color palette by index and can also show the icon with the same
 * index.
 */
using UnityEngine;
using UnityEngine.UI;

public class NWordTab : MonoBehaviour
{
    [SerializeField] private Image iconImage;
    [SerializeField] private Color[] listColor;
    [SerializeField] private Image mainImage;

    public void SetColorAndIcon(int index)
    {
        // The modulo wraps the palette: with 4 colors, index 6 uses color 2. The icon index is not
        // wrapped.
        mainImage.color=listColor[index%listColor.Length];
        iconImage.sprite= LevelsParser.levelParser.iconImage[index];
    }
    public void SetColorAndIconLevel(int index)
    {
        mainImage.color=listColor[index%listColor.Length];

    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
