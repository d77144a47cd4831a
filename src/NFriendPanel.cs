/*
 * Fills one leaderboard row with rank, name and score, and when an avatar URL is given, downloads
 * it in a coroutine and shows it as a sprite.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NFriendPanel : MonoBehaviour
{
    public Text rank;

    public Text name;

    public Text score;

    public Image avatar;

    // Use this for initialization
    void Start()
    {
    }
    public void SetData(int rank, string name, int score,string urlAvatar)
    {
        this.rank.text = rank.ToString();
        this.name.text = name.ToString();
        this.score.text = score.ToString();
        // An empty URL keeps the prefab's default avatar.
        if(urlAvatar.Length>0)
            StartCoroutine(LoadImageWorld(urlAvatar));
    }
    private IEnumerator LoadImageWorld(string url)
    {
        WWW www = new WWW(url);
        // Polls every 0.1 seconds until the request finishes or reports an error.
        while (!www.isDone && string.IsNullOrEmpty(www.error))
        {
            yield return new WaitForSeconds(0.1f);
        }
        if (string.IsNullOrEmpty(www.error))
        {
            if (url != "Null")
            {
                if (www.texture != null && avatar != null)
                {
                    Texture2D widgetTexture = www.texture;
                    int widgetWidth = widgetTexture.width;
                    int widgetHeight = widgetTexture.height;
                    // Crops rather than scales: a 200x100 texture becomes a 128x100 sprite taken
                    // from its bottom-left corner.
                    if (widgetWidth > 128)
                    {
                        widgetWidth = 128;
                    }
                    if (widgetHeight > 128)
                    {
                        widgetHeight = 128;
                    }
                    avatar.sprite = Sprite.Create(widgetTexture, new Rect(0, 0, widgetWidth, widgetHeight), new Vector2(0, 0));
                }
            }
        }
       
        // Disposal happens after success and after an error.
        www.Dispose();
        yield break;
    }
    // Update is called once per frame
    void Update()
    {

    }
}
