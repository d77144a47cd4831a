/*
 * Shows panel whenever NProfileManager reports no internet connection. Refresh runs every frame
 * from Update, so the panel follows the connection state continuously; Instance is set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class NNoNetAlert : MonoBehaviour
{

    public static NNoNetAlert Instance;
    public GameObject panel;

    void Awake()
    {
        Instance = this;
    }

    public void ShowNoNetAlert()
    {

    }

    private void HideGameObject()
    {
        gameObject.SetActive(false);
    }



	void Start () {

	}

    public void Refresh()
    {
        if (!NProfileManager.Instance.checkInternetConnection())
        {
            panel.SetActive(true);
        }
        else
        {
            panel.SetActive(false);
        }
    }
    void Update () {
        Refresh();
	}

}
