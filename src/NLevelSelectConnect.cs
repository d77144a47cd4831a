/*
 * Registers the latest instance as the static Instance, so other code can set its icon sprite and
 * label text in one SetIcon call.
 */
using UnityEngine;
using UnityEngine.UI;

public class NLevelSelectConnect : MonoBehaviour
{

    public Image icon;
    public Text text;

    public static NLevelSelectConnect Instance;

    void Awake()
    {
        Instance=this;
    }

    public void SetIcon(Sprite icon, string text){
        this.icon.sprite=icon;
        this.text.text=text;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
