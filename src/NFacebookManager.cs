/*
 * Shows Facebook login state on a button. Awake publishes the most recent instance, and Start
 * applies the logged-in look if FB already reports a session. SetLogin switches the image and
 * label between the profile avatar with "Logout" and the Facebook icon with a save prompt.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class NFacebookManager : MonoBehaviour
{

    public Image image;

    public Image buttonLogin;

    public Sprite facebookIcon;

    public Text name;

    public static NFacebookManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        if (FB.IsLoggedIn)
        {
            SetLogin(true);
        }
    }



    public void SetLogin(bool isLogin)
    {
        print("SetLogin " + isLogin);
        if (isLogin == true)
        {
            image.sprite = NProfileManager.avatar;
            name.text = "Logout";
        }
        else
        {
            image.sprite = facebookIcon;
            name.text = "Save Data With Facebook";
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
