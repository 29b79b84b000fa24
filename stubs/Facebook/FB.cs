// Stand-in for the Facebook SDK for Unity (a sign-in and social service): FB, FBResult, HttpMethod and the sample's Util, answering from the user and friends the host sets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook.MiniJSON;

public enum HttpMethod { GET }

public class FBResult
{
	public string Text { get; private set; }
	public string Error { get; private set; }

	public FBResult(string text, string error = null)
	{
		Text = text;
		Error = error;
	}
}

public static class FB
{
	static string userId, firstName;
	static bool loggedIn;
	static List<Dictionary<string, object>> friends = new List<Dictionary<string, object>>();

	// Host: the kept posts ("toId", "link", "linkName", "linkCaption") and sent requests ("to", "message", "title").
	public static List<Dictionary<string, object>> Feeds = new List<Dictionary<string, object>>();
	public static List<Dictionary<string, object>> AppRequests = new List<Dictionary<string, object>>();
	// Host: when set, every Graph query answers this error (as when offline).
	public static string APIError;

	/// <summary>
	/// Fixed at "0" here, where the SDK reports the app id set up in its settings.
	/// </summary>
	public static string AppId { get { return "0"; } }
	public static bool IsLoggedIn { get { return loggedIn; } }
	public static string UserId { get { return loggedIn ? userId : ""; } }

	// Host: the user Login signs in, and that user's friends.
	public static void SetUser(string id, string name)
	{
		userId = id;
		firstName = name;
	}

	public static void AddFriend(string id, string name)
	{
		friends.Add(new Dictionary<string, object> { { "first_name", name }, { "id", id } });
	}

	// Host: signed out, no user, no friends, nothing kept.
	public static void Reset()
	{
		userId = firstName = APIError = null;
		loggedIn = false;
		friends.Clear();
		Feeds.Clear();
		AppRequests.Clear();
	}

	public static void Init(Action onInitComplete, Action<bool> onHideUnity)
	{
		// Calls back at once and never calls onHideUnity, unlike the SDK, which sets up
		// asynchronously.
		onInitComplete();
	}

	public static void Login(string scope, Action<FBResult> callback)
	{
		// No dialog is shown: only the user given to SetUser signs in, and the scope is ignored.
		loggedIn = userId != null;
		FBResult result = loggedIn ? new FBResult(Json.Serialize(new Dictionary<string, object> { { "user_id", userId } })) : new FBResult(null, "Login cancelled");
		callback(result);
	}

	public static void API(string query, HttpMethod method, Action<FBResult> callback)
	{
		FBResult result;
		// Only the /me?fields= and picture queries are answered, ignoring the fields named, and
		// every picture is the local blank.png; the SDK sends any query to the Graph API.
		if (!loggedIn || APIError != null)
			result = new FBResult(null, APIError ?? "Not logged in");
		else if (query.StartsWith("/me?fields="))
			result = new FBResult(Json.Serialize(new Dictionary<string, object> {
				{ "id", userId }, { "first_name", firstName }, { "friends", new Dictionary<string, object> { { "data", friends } } } }));
		else if (query.StartsWith("/") && query.Contains("/picture?"))
			result = new FBResult(Json.Serialize(new Dictionary<string, object> { { "data", new Dictionary<string, object> {
				{ "url", new Uri(Path.Combine(AppContext.BaseDirectory, "Facebook", "blank.png")).AbsoluteUri } } } }));
		else
			result = new FBResult(null, "Unknown query: " + query);
		callback(result);
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription,
		string picture, string mediaSource, string actionName, string actionLink, string reference, Action<FBResult> callback = null)
	{
		Feeds.Add(new Dictionary<string, object> { { "toId", toId }, { "link", link }, { "linkName", linkName }, { "linkCaption", linkCaption } });
		if (callback != null) callback(new FBResult(Json.Serialize(new Dictionary<string, object> { { "post_id", toId + "_" + Feeds.Count } })));
	}

	public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds,
		int? maxRecipients, string data, string title, Action<FBResult> callback)
	{
		List<string> ids = to == null ? new List<string>() : to.Where(id => !string.IsNullOrEmpty(id)).ToList();
		if (ids.Count == 0 && loggedIn)
			ids = friends.Select(f => (string)f["id"]).ToList();
		Dictionary<string, object> answer;
		if (ids.Count == 0)
			answer = new Dictionary<string, object> { { "cancelled", true } };
		else
		{
			AppRequests.Add(new Dictionary<string, object> { { "to", ids }, { "message", message }, { "title", title } });
			answer = new Dictionary<string, object> { { "request", AppRequests.Count.ToString() }, { "to", ids } };
		}
		if (callback != null) callback(new FBResult(Json.Serialize(answer)));
	}
}

public static class Util
{
	public static void Log(string message)
	{
		UnityEngine.Debug.Log(message);
	}

	public static string GetPictureURL(string facebookID, int width, int height, string type)
	{
		return "/" + facebookID + "/picture?redirect=false&width=" + width + "&height=" + height;
	}

	public static Dictionary<string, string> DeserializeJSONProfile(string response)
	{
		Dictionary<string, string> profile = new Dictionary<string, string>();
		foreach (KeyValuePair<string, object> field in (Dictionary<string, object>)Json.Deserialize(response))
			if (field.Value is string) profile[field.Key] = (string)field.Value;
		return profile;
	}

	public static List<object> DeserializeJSONFriends(string response)
	{
		return (List<object>)((Dictionary<string, object>)((Dictionary<string, object>)Json.Deserialize(response))["friends"])["data"];
	}

	public static string DeserializePictureURLString(string response)
	{
		return (string)((Dictionary<string, object>)((Dictionary<string, object>)Json.Deserialize(response))["data"])["url"];
	}
}
