/*
 * Signs the player in with the Facebook SDK and copies the result into NProfileManager's static
 * fields. Login keeps the callback and, while the SDK isn't initialised, runs the permission
 * request only after FB.Init; OnLogin saves the user id to PlayerPrefs and asks the Graph API for
 * the profile, OnProfile copies whichever fields came back, and LoadAvatar fetches the picture
 * before telling NFacebookManager and calling back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Facebook sign-in: fills the profile (id, name, e-mail, avatar), keeps the id and marks the login
/// panel as logged in before calling back.
/// </summary>
public class NFacebook : MonoBehaviour
{
	public static NFacebook Instance;

	private Action callback;

	private void Awake()
	{
		Instance = this;
	}

	public void Login(Action callback)
	{
		this.callback = callback;
		if (FB.IsInitialized)
		{
			LogIn();
		}
		else
		{
			FB.Init(LogIn);
		}
	}

	private void LogIn()
	{
		FB.LogInWithReadPermissions(new List<string> { "public_profile", "email", "user_friends" }, OnLogin);
	}

	private void OnLogin(ILoginResult result)
	{
		// A cancelled or failed login returns here, so the callback never runs and the profile
		// stays as it was.
		if (!FB.IsLoggedIn)
		{
			Debug.Log("Facebook login failed: " + result.Error);
			return;
		}
		NProfileManager.id = AccessToken.CurrentAccessToken.UserId;
		PlayerPrefs.SetString("facebooID", NProfileManager.id);
		PlayerPrefs.Save();
		FB.API("/me?fields=id,name,email,picture", HttpMethod.GET, OnProfile);
	}

	private void OnProfile(IGraphResult result)
	{
		IDictionary<string, object> profile = result.ResultDictionary;
		object value;
		if (profile.TryGetValue("name", out value))
		{
			NProfileManager.name = value.ToString();
		}
		if (profile.TryGetValue("email", out value))
		{
			NProfileManager.email = value.ToString();
		}
		// Graph answers the picture as {"data": {"url": ...}}.
		if (profile.TryGetValue("picture", out value) && value is IDictionary<string, object> picture && picture.TryGetValue("data", out value) && value is IDictionary<string, object> data && data.TryGetValue("url", out value))
		{
			NProfileManager.avatarUrl = value.ToString();
		}
		StartCoroutine(LoadAvatar());
	}

	private IEnumerator LoadAvatar()
	{
		// An empty URL skips the download and a failed one keeps the previous avatar; either way
		// the login is still marked and the callback runs.
		if (NProfileManager.avatarUrl.Length > 0)
		{
			WWW www = new WWW(NProfileManager.avatarUrl);
			yield return www;
			if (string.IsNullOrEmpty(www.error) && www.texture != null)
			{
				NProfileManager.avatar = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
			}
			www.Dispose();
		}
		NFacebookManager.Instance.SetLogin(true);
		if (callback != null)
		{
			callback();
		}
	}
}
