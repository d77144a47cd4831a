using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector strings are copied into the text fields once, at Start.
/// </summary>
public class NTutorialData : MonoBehaviour {
    public Text title_t;
    public Text des_t;
    [TextArea]
    public string des;
    [TextArea]
    public string title;
    // Use this for initialization
    void Start () {
        title_t.text = title;
        des_t.text = des;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
