using UnityEngine;
using UnityEngine.UI;

public class NEmail : MonoBehaviour {

    public string email = "";
    
    // Use this for initialization
	void Start () {
	}

	public void SendEmail ()
    {
        // The subject is already URL-encoded; the address is joined to it as given.
        Application.OpenURL("mailto:" + email + "?subject=Wardom%20-%20Feedback");
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
