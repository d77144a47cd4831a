using UnityEngine;


/// <summary>
/// Hides its object at start when the saved remove-ads flag is true; the key can be changed per
/// instance.
/// </summary>
public class NIsRemoveAds : MonoBehaviour
{
    public string key = "isRemoveAds";
    // Use this for initialization
    void Start()
    {
        if (PlayerPrefsX.GetBool(key))
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
