/*
 * Builds friend and global leaderboard lists from text that NDatabase passes to callbacks,
 * spawning one row prefab per line. It also switches between the two tabs and a Facebook login
 * view. Opening shows the global tab only for a logged-in player, and CheckFacebook runs last so a
 * logged-out player sees the login view instead of either list. Rows matching the current profile
 * id are tinted, and if the global list lacks the player, their own rank is fetched and appended.
 */
using Facebook.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NLeaderBoard : MonoBehaviour
{
    /// <summary>
    /// Rows currently spawned for each tab, kept so the next refresh of that tab can destroy them.
    /// </summary>
    public List<GameObject> friendList = new List<GameObject>();

    public List<GameObject> globalList = new List<GameObject>();

    public GameObject prefab;

    public GameObject friendContent;

    public GameObject globalContent;

    public GameObject viewFriend;

    public GameObject viewGlobal;

    public GameObject viewFacebook;

    public GameObject friendBtn;

    public GameObject globalBtn;

    public static NLeaderBoard Instance;

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    private void Start()
    {
        OpenLeaderBoard();
    }

    public void OpenLeaderBoard()
    {
        if(FB.IsLoggedIn)
            ViewGlobal();
        CheckFacebook();
    }

    public void CreateFriend(string listDataFriend)
    {
       
        print("CreateFriend");
        print(listDataFriend);
        // Expects lines of name;avatarUrl;score;id, each ending in a newline. The loop skips the
        // last split piece, so "A;u;10;7\nB;v;5;9\n" gives two rows ranked 1 and 2.
        var content = listDataFriend.Split('\n');
        for (int i = 0; i < content.Length - 1; i++)
        {
            var data = content[i].Split(';');
            GameObject go = Instantiate(prefab, friendContent.transform) as GameObject;
            friendList.Add(go);
            go.transform.localScale = Vector3.one;
            NFriendPanel item = go.GetComponent<NFriendPanel>();
            item.SetData(i + 1, data[0], int.Parse(data[2]), data[1]);
            // Marks the current player's own row with a green tint.
            if (data[3] == NProfileManager.id)
            {
                go.GetComponent<Image>().color = new Color32(194, 233, 73, 255);
            }
        }
    }

    public void CreateGlobal(string listDataGlobal)
    {
        // Stays true unless some row matches the player's id; a match skips the extra rank
        // request.
        bool isUser = true;
        var content = listDataGlobal.Split('\n');
        for (int i = 0; i < content.Length - 1; i++)
        {
            var data = content[i].Split(';');
            GameObject go = Instantiate(prefab, globalContent.transform) as GameObject;
            globalList.Add(go);
            go.transform.localScale = Vector3.one;
            NFriendPanel item = go.GetComponent<NFriendPanel>();
            item.SetData(i + 1, data[0], int.Parse(data[2]), data[1]);
            if (data[3] == NProfileManager.id)
            { 
                go.GetComponent<Image>().color = new Color32(194, 233, 73, 255);
                isUser = false;
            }

        }

        if (isUser)
        {
            // The own-rank reply uses a different field order, rank;name;avatarUrl;score, and its
            // row is appended below the list with the server's rank.
            NDatabase.Instance.GetDataMyRank(i =>
            {
                var data = i.Split(';');
                GameObject go = Instantiate(prefab, globalContent.transform) as GameObject;
                globalList.Add(go);
                go.transform.localScale = Vector3.one;
                NFriendPanel item = go.GetComponent<NFriendPanel>();
                go.GetComponent<Image>().color = new Color32(194, 233, 73, 255);
                item.SetData(int.Parse(data[0]), data[1],int.Parse(data[3]), data[2]);
            });
        }
    }

    public void ViewFriend()
    {

        // Old rows are destroyed before the request, so switching tabs does not stack a second
        // copy of the list.
        friendList.ForEach(i => { Destroy(i); });
		friendList.Clear();
		viewFriend.SetActive(true);
        viewGlobal.SetActive(false);
        // The enabled Image on a tab button marks it as the selected tab.
        friendBtn.GetComponent<Image>().enabled = true;
        globalBtn.GetComponent<Image>().enabled = false;

        NDatabase.Instance.GetDataFriend(ListDataFriend);
        CheckFacebook();
    }

    public void ViewGlobal()
    {
        globalList.ForEach(i => { Destroy(i); });
		globalList.Clear();
		viewFriend.SetActive(false);
        viewGlobal.SetActive(true);
        friendBtn.GetComponent<Image>().enabled = false;
        globalBtn.GetComponent<Image>().enabled = true;

        NDatabase.Instance.GetData(ListDataGlobal);
        CheckFacebook();

    }

    private void CheckFacebook()
    {
        // When logged out, both lists are hidden even if a tab method has just enabled one.
        if (!FB.IsLoggedIn)
        {
            viewFacebook.SetActive(true);
            viewFriend.SetActive(false);
            viewGlobal.SetActive(false);
        }
        else
        {
            viewFacebook.SetActive(false);
        }
    }

    public void FacebookLogin()
    {
        // The database login starts only once NFacebook invokes this callback.
        NFacebook.Instance.Login(() => {
            CallbackLoginFB();
        });
    }

    public void CallbackLoginFB()
    {
        NDatabase.Instance.LoginFacebook();
    }

    private void ListDataGlobal(string listDataGlobal)
    {
        CreateGlobal(listDataGlobal);
    }

    private void ListDataFriend(string ListDataFriend)
    {
        CreateFriend(ListDataFriend);
    }


    // Update is called once per frame
    void Update()
    {

    }
}
