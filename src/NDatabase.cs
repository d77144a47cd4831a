/*
 * Persistent singleton that syncs the player's profile with a web backend and fetches leaderboard
 * text. Each public entry method stores the caller's callback in a per-request field and starts a
 * coroutine. The coroutine posts a WWWForm, polls it, and hands the raw response string to that
 * callback once. The friends path first asks the Facebook Graph API for friend ids and fills
 * listFB before posting them. Profile values come from NProfileManager, and value fields are sent
 * Base64-wrapped with a tick stamp.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using System;
using Facebook.Unity;
using Facebook.MiniJSON;

public class NDatabase : MonoBehaviour
{
	public static NDatabase Instance;

	public static string serverUrl= "https://203.0.113.10/wordmix/";
	/// <summary>
	/// These strings are built from serverUrl when the instance is constructed, so changing
	/// serverUrl afterwards does not change them.
	/// </summary>
	string linkPost = serverUrl+"PostData.php";
	string linkGet = serverUrl+"GetDataWorld.php";
	string linkGetFriend = serverUrl+"GetDataFriend.php";
	string linkMyRank = serverUrl+"GetMyRank.php";
	string linkLoadData = serverUrl+"GetLoadData.php";

	/// <summary>
	/// Polling runs in requestTime steps until maxTime, which is about 100 waits.
	/// </summary>
	float maxTime = 10f;
	float requestTime = 0.1f;

	/// <summary>
	/// Each request type keeps one pending callback. If the same request is made again before the
	/// first returns, the new callback replaces the old one. Whichever coroutine finishes first
	/// calls it, and later completions find it cleared.
	/// </summary>
	Action<string> callbackGetData;

	Action<string> callbackGetDataFriend;

	Action<string> callbackGetDataMyrank;

	Action<string> callbackGetLoadData;


	Action callbackPostData;
	public List<String> listFB= new List<String>();
	void Awake ()
	{
		// Only the first instance is stored and kept across scene loads; later copies leave
		// Instance unchanged.
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (this);
		}
	}

	void Start ()
	{
	}

	public void CheckAndSaveData ()
	{
	}

	public void PostData (Action callbackPostData = null)
	{
		this.callbackPostData = callbackPostData;
		StartCoroutine (PostScore ());
	}

	public void LoginFacebook ()
	{
		NProfileManager.Instance.LoadDataDB ();
	}

	public void PostDataGen ()
	{
		StartCoroutine (PostScoreGen ());

	}

	public void GetData (Action<string> callbackGetData = null)
	{
		this.callbackGetData = callbackGetData;
		StartCoroutine (GetScore ());
	}

	public void GetDataMyRank (Action<string> callbackGetDataMyrank = null)
	{
		this.callbackGetDataMyrank = callbackGetDataMyrank;
		StartCoroutine (GetMyRank ());
	}

	public void GetDataFriend (Action<string> callbackGetData = null)
	{
		// No coroutine starts here. GetScoreFBDB fetches the friends first, and GetFriendListFB
		// later starts GetScoreFriend.
		callbackGetDataFriend = callbackGetData;
		GetScoreFBDB ();

	}

	public void GetDataLoadData (Action<string> callbackGetLoadData = null)
	{
		this.callbackGetLoadData = callbackGetLoadData;
		StartCoroutine (GetLoadData ());
	}



	void Update ()
	{

	}


	IEnumerator PostScore ()
	{

		string idDevice = SystemInfo.deviceUniqueIdentifier;

		// Nothing is posted when the device id reads "Null" or no profile id is set.
		if (idDevice == "Null" || NProfileManager.id.Length < 1) {
			yield break;
		}

		print ("PostScore");

		long k = DateTime.UtcNow.Ticks;

		// The file is created with the text "null" when absent, so the read below always succeeds
		// and the encoded "null" is sent instead.
		if (!File.Exists(GameManager.SaveDataPath))
		{
			File.WriteAllText(GameManager.SaveDataPath,"null");
		}
		string dataWordHidden=File.ReadAllText(GameManager.SaveDataPath);

		WWWForm form = new WWWForm();
		form.AddField("table","user");
		form.AddField("avatar", NProfileManager.avatarUrl);
		form.AddField("facebookID", NProfileManager.id);
		form.AddField("levelHidden", NProfileManager.Instance.levelHidden);
		form.AddField("levelConnect", NProfileManager.Instance.levelConnect);
		form.AddField("coin", Base64Encode (NProfileManager.Instance.coin.ToString(), k));
		form.AddField("score", Base64Encode (NProfileManager.Instance.totalStar.ToString(), k));
		form.AddField("dataWordConnect", Base64Encode (NProfileManager.Instance.GetDataWordConnect().ToString(), k));
		form.AddField("dataWordHidden", Base64Encode (dataWordHidden, k));
		form.AddField("k", k.ToString());
		form.AddField("name", NProfileManager.name);
		form.AddField("email", NProfileManager.email);
		form.AddField("idDevice",idDevice);

		WWW _resuilt = new WWW (linkPost, form);

		float runTime = 0;
		while (!_resuilt.isDone && runTime < maxTime) {
			runTime += requestTime;
			yield return new WaitForSeconds (requestTime);
		}
		// Yielding the WWW waits until the request completes, even after the polling loop stops.
		yield return _resuilt;
		// A transport error stops here, so callbackPostData stays set and is not called.
		if (_resuilt.error != null) {
			print (_resuilt.error);
			yield break;
		}

		// The callback runs once on any non-error reply, before the body is checked, and is then
		// cleared.
		if (callbackPostData != null) {
			callbackPostData ();
			callbackPostData = null;
		}

		print (_resuilt.text);
		// A reply starting with "Done" is split on colons only while logged in to Facebook; the
		// parts are printed, not stored.
		if (_resuilt.text.Length > 3 && _resuilt.text.Substring (0, 4).Equals ("Done")) {
			if (Facebook.Unity.FB.IsLoggedIn) {
				string[] dDone = _resuilt.text.Split (':');

				print (dDone);
			}
		}

		yield break;

	}

	/// <summary>
	/// The text gets "#;#" and k appended, then its UTF-8 bytes are Base64-encoded. For example,
	/// coin 50 with k 123 encodes "50#;#123".
	/// </summary>
	public string Base64Encode (string plainText, long k)
	{
		string _resuiltTex=plainText+"#;#"+k;
		var textAsBytes = System.Text.Encoding.UTF8.GetBytes (_resuiltTex);
		return System.Convert.ToBase64String (textAsBytes);
	}

	IEnumerator GetMyRank ()
	{

		WWWForm form = new WWWForm ();
		form.AddField("table","user");
		form.AddField ("facebookID", NProfileManager.id);
		WWW _resuilt = new WWW (linkMyRank, form);

		float runTime = 0;
		while (!_resuilt.isDone && runTime < maxTime) {
			runTime += requestTime;
			yield return new WaitForSeconds (requestTime);
		}
		yield return _resuilt;

		// Empty or literal "null" replies are ignored, which leaves callbackGetDataMyrank set.
		if (_resuilt.text != "null" && _resuilt.text != string.Empty) {
			string[] dataLine = _resuilt.text.Split ('\n');

			print (_resuilt.text);
			if (callbackGetDataMyrank != null) {
				callbackGetDataMyrank (_resuilt.text);
			}
			callbackGetDataMyrank = null;
		}
		yield break;
	}

	IEnumerator GetLoadData ()
	{

		WWWForm form = new WWWForm ();
		form.AddField("table","user");
		form.AddField ("facebookID", NProfileManager.id);

		WWW _resuilt = new WWW (linkLoadData, form);

		float runTime = 0;
		while (!_resuilt.isDone && runTime < maxTime) {
			runTime += requestTime;
			yield return new WaitForSeconds (requestTime);
		}
		yield return _resuilt;

		// Unlike the rank and score requests, this passes any reply, including an empty one or
		// "null", to the callback.
		string[] dataLine = _resuilt.text.Split ('\n');


		print(callbackGetLoadData);
		if (callbackGetLoadData != null) {
			callbackGetLoadData (_resuilt.text);
		}
		callbackGetLoadData = null;

		print (_resuilt.text);

		yield break;
	}

	IEnumerator GetScore ()
	{

		WWWForm form = new WWWForm ();
		form.AddField("table","user");
		form.AddField("limit","100");
		WWW _resuilt = new WWW (linkGet, form);

		float runTime = 0;
		while (!_resuilt.isDone && runTime < maxTime) {
			runTime += requestTime;
			yield return new WaitForSeconds (requestTime);
		}
		yield return _resuilt;
		if (_resuilt.text != "null" && _resuilt.text != string.Empty) {
			string[] dataLine = _resuilt.text.Split ('\n');


			print (_resuilt.text);
			if (callbackGetData != null) {
				callbackGetData (_resuilt.text);
			}
			callbackGetData = null;
		}
		yield break;
	}

	IEnumerator GetScoreFriend ()
	{
		print ("GetScoreFriend");

		WWWForm form = new WWWForm ();
		form.AddField("table","user");
		form.AddField("limit","50");
		// listFB is sent joined with commas: the player's own id first, then the friend ids.
		form.AddField ("fb_list", string.Join (",", listFB.ToArray ()));
		WWW _resuilt = new WWW (linkGetFriend, form);

		float runTime = 0;
		while (!_resuilt.isDone && runTime < maxTime) {
			runTime += requestTime;
			yield return new WaitForSeconds (requestTime);
		}
		print (_resuilt.text);
		yield return _resuilt;
		if (_resuilt.text != "null" && _resuilt.text != string.Empty) {
			string[] dataLine = _resuilt.text.Split ('\n');


			print (_resuilt.text);
			if (callbackGetDataFriend != null) {
				callbackGetDataFriend (_resuilt.text);
			}
			callbackGetDataFriend = null;
		}
		yield break;
	}

	public void GetScoreFBDB ()
	{
		// Asks for up to 500 friends; the reply arrives asynchronously in GetFriendListFB.
		FB.API ("/me?fields=friends.limit(500)", HttpMethod.GET, GetFriendListFB);
	}

	void GetFriendListFB (IResult result)
	{
		print (result);
		var dict = Json.Deserialize (result.RawResult) as Dictionary<string, object>;
		var friendsDictionary = dict ["friends"] as Dictionary<string, object>;

		var dataList = (List<object>)(friendsDictionary ["data"]);

		dataList.ForEach (i => {
			print (i);
		});

		var _friendCount = dataList.Count;

		print (NProfileManager.id);

		// listFB is rebuilt on every reply, starting with the player's own id.
		listFB.Clear ();
		listFB.Add (NProfileManager.id);

		Debug.Log ("Found friends on FB, _friendCount ... " + _friendCount);
		for (int i = 0; i < _friendCount; i++) {
			string user_id = getDataValueForKey ((Dictionary<string, object>)dataList [i], "id");

			listFB.Add (user_id);

			// The request starts once, after the last id is added. With no friends the loop never
			// runs, so the check below starts it instead.
			if (i == _friendCount - 1) {


				StartCoroutine (GetScoreFriend ());
			}


		}

		if (_friendCount == 0) {
			StartCoroutine (GetScoreFriend ());
		}

	}

	string getDataValueForKey (Dictionary<string, object> dict, string key)
	{
		object value;
		if (dict.TryGetValue (key, out value)) {
			return (string)value;
		} else {
			return string.Empty;
		}
	}

	/// <summary>
	/// Posts a generated profile with a random seven-digit facebookID, a score from 10 to 499 and a
	/// numbered tester name. Unlike PostScore, it needs no profile id and runs no callback.
	/// </summary>
	IEnumerator PostScoreGen ()
	{
		string idDevice = SystemInfo.deviceUniqueIdentifier;

		if (idDevice == "Null") {
			yield break;
		}

		print ("PostScore");

		long k = DateTime.UtcNow.Ticks;
		WWWForm form = new WWWForm();
		form.AddField("table","user");
		form.AddField("avatar", NProfileManager.avatarUrl);
		form.AddField ("facebookID", UnityEngine.Random.Range (1000000, 9999999));

		form.AddField ("score", Base64Encode (UnityEngine.Random.Range (10, 500).ToString(), k));
		form.AddField("dataWordConnect", Base64Encode (NProfileManager.Instance.GetDataWordConnect().ToString(), k));
		form.AddField("k", k.ToString());
		form.AddField ("data", "data");
		form.AddField ("name", "tester" + UnityEngine.Random.Range (10, 9999));
		form.AddField ("email", NProfileManager.email);
		form.AddField("idDevice",idDevice);

		WWW _resuilt = new WWW (linkPost, form);

		float runTime = 0;
		while (!_resuilt.isDone && runTime < maxTime) {
			runTime += requestTime;
			yield return new WaitForSeconds (requestTime);
		}
		yield return _resuilt;
		if (_resuilt.error != null) {
			print (_resuilt.error);
			yield break;
		}

		print (_resuilt.text);
		if (_resuilt.text.Length > 3 && _resuilt.text.Substring (0, 4).Equals ("Done")) {
			if (Facebook.Unity.FB.IsLoggedIn) {
				string[] dDone = _resuilt.text.Split (':');

				print (dDone);
			}
		}

		yield break;
	}
}
