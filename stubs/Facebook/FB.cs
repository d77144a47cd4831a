// Stands in for the Facebook SDK for Unity (Facebook.Unity): sign-in and the Graph "/me" query for one user whose
// id, name, e-mail and friends' ids come from settings: the environment variables WORDGAME_FB_ID,
// WORDGAME_FB_NAME, WORDGAME_FB_EMAIL, WORDGAME_FB_FRIENDS (comma-separated ids) and WORDGAME_FB_PICTURE (a picture
// URL; no picture when unset), read at each call.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod { GET }

	public interface IResult
	{
		string Error { get; }
		string RawResult { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}

	public interface IGraphResult : IResult { }

	public interface ILoginResult : IResult { }

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }
		public string UserId { get; internal set; }
	}

	class Result : IGraphResult, ILoginResult
	{
		public string Error { get; set; }
		public string RawResult { get; set; }
		public IDictionary<string, object> ResultDictionary { get; set; }

		public Result(Dictionary<string, object> answer, string error)
		{
			ResultDictionary = answer;
			RawResult = JsonSerializer.Serialize(answer);
			Error = error;
		}
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		static string Setting(string name, string plain)
		{
			string value = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(value) ? plain : value;
		}

		public static void Init(Action onInitComplete)
		{
			IsInitialized = true;
			onInitComplete?.Invoke();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			// The permissions are ignored and sign-in succeeds at once with no dialog, whereas the
			// Facebook SDK asks the user and can end cancelled or with an error.
			string id = Setting("WORDGAME_FB_ID", "1001");
			AccessToken.CurrentAccessToken = new AccessToken { UserId = id };
			UnityEngine.Debug.Log("Facebook: signed in as " + id);
			callback?.Invoke(new Result(new Dictionary<string, object> { ["user_id"] = id, ["access_token"] = "token-" + id }, null));
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
		}

		// Answers "/me?fields=a,b,..." with the fields id, name, email, picture and friends (each friend as {"id": ...}).
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			var answer = new Dictionary<string, object>();
			string[] parts = query.Split('?');
			// The method argument is ignored and only /me is answered, from settings, whereas the
			// SDK sends any query to the Graph API.
			string error = !IsLoggedIn ? "Not signed in" : parts[0] != "/me" ? "Unsupported query: " + query : null;
			string fields = parts.Length > 1 && parts[1].StartsWith("fields=") ? parts[1].Substring(7).Split('&')[0] : "id,name";
			foreach (string field in error == null ? fields.Split(',') : new string[0])
			{
				string name = field.Split('.', '(')[0].Trim();
				if (name == "id" || name == "name" || name == "email")
				{
					answer[name] = name == "id" ? AccessToken.CurrentAccessToken.UserId : Setting(name == "name" ? "WORDGAME_FB_NAME" : "WORDGAME_FB_EMAIL", name == "name" ? "Player One" : "player@example.com");
				}
				else if (name == "friends")
				{
					var data = new List<object>();
					foreach (string friend in Setting("WORDGAME_FB_FRIENDS", "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
					{
						data.Add(new Dictionary<string, object> { ["id"] = friend });
					}
					answer["friends"] = new Dictionary<string, object> { ["data"] = data };
				}
				else if (name == "picture" && Setting("WORDGAME_FB_PICTURE", "") != "")
				{
					answer["picture"] = new Dictionary<string, object> { ["data"] = new Dictionary<string, object> { ["url"] = Setting("WORDGAME_FB_PICTURE", "") } };
				}
			}
			callback?.Invoke(new Result(answer, error));
		}
	}
}
