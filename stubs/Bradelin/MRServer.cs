// Stand-in for Bradelin (the game's score server and its client MRServer), in memory: items and scores per fbid, answered as {"error": "", "data": ...} JSON text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Bradelin
{
	public enum HttpMethod { POST }

	public class BradelinResult
	{
		public string Text { get; private set; }

		public BradelinResult(string text)
		{
			Text = text;
		}
	}

	public static class MRServer
	{
		static int lastId;
		static List<Dictionary<string, object>> scores = new List<Dictionary<string, object>>();
		static Dictionary<string, Dictionary<string, int>> items = new Dictionary<string, Dictionary<string, int>>();

		// Host: an empty server.
		public static void Reset()
		{
			lastId = 0;
			scores.Clear();
			items.Clear();
		}

		public static void API(string url, HttpMethod method, Action<BradelinResult> callback, Dictionary<string, string> form)
		{
			string cmd, fbid;
			form.TryGetValue("cmd", out cmd);
			form.TryGetValue("fbid", out fbid);
			string error = "";
			object data = "";
			switch (cmd)
			{
				case "setitem":
					if (!items.ContainsKey(fbid)) items[fbid] = new Dictionary<string, int>();
					items[fbid][form["name"]] = int.Parse(form["value"]);
					break;
				case "updatemyscore":
					int level = int.Parse(form["level"]);
					Dictionary<string, object> score = scores.FirstOrDefault(s => (string)s["fbid"] == fbid && (string)s["mode"] == form["mode"] && (int)s["level"] == level);
					if (score == null)
					{
						score = new Dictionary<string, object> { { "fbid", fbid }, { "id", (++lastId).ToString() }, { "mode", form["mode"] }, { "level", level } };
						scores.Add(score);
					}
					score["score"] = int.Parse(form["score"]);
					score["medal_star"] = int.Parse(form["medal_star"]);
					data = new Dictionary<string, object> { { "id", score["id"] } };
					break;
				case "getmygamedata":
					Dictionary<string, int> mine;
					items.TryGetValue(fbid, out mine);
					data = new Dictionary<string, object> {
						{ "scores", scores.Where(s => (string)s["fbid"] == fbid).ToList() },
						{ "items", (mine ?? new Dictionary<string, int>()).Select(i => new Dictionary<string, object> { { "name", i.Key }, { "value", i.Value } }).ToList() } };
					break;
				case "getfriendsscore":
					string[] friends = JsonSerializer.Deserialize<string[]>(form["friends"]);
					int atLevel = int.Parse(form["level"]);
					data = scores.Where(s => friends.Contains((string)s["fbid"]) && (string)s["mode"] == form["mode"] && (int)s["level"] == atLevel).ToList();
					break;
				default:
					error = "Unknown command: " + cmd;
					break;
			}
			if (callback != null)
				callback(new BradelinResult(JsonSerializer.Serialize(new Dictionary<string, object> { { "error", error }, { "data", data } })));
		}
	}
}
