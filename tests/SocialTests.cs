using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class SocialTests
{
	// Menu booted, signed out; the user Ann (id 1) and friends given as "id:name".
	static GameDataManager Boot(params string[] friends)
	{
		Host.Reset();
		FB.Reset();
		Bradelin.MRServer.Reset();
		GameDataManager.friends = null;
		GameDataManager.myImage = null;
		FB.SetUser("1", "Ann");
		foreach (string f in friends) FB.AddFriend(f.Split(':')[0], f.Split(':')[1]);
		Scenes.Register();
		Application.LoadLevel("Menu");
		Host.Frame();
		return GameObject.Find("Startup").GetComponent<GameDataManager>();
	}

	// The score server's answer's data, for the form given as name, value, name, value...
	static object Api(params string[] form)
	{
		var f = new Dictionary<string, string>();
		for (int i = 0; i < form.Length; i += 2) f[form[i]] = form[i + 1];
		string text = null;
		Bradelin.MRServer.API("", Bradelin.HttpMethod.POST, r => text = r.Text, f);
		return ((Dictionary<string, object>)Facebook.MiniJSON.Json.Deserialize(text))["data"];
	}

	// What a friend's own client sends after a level.
	static void Seed(string fbid, int level, int score)
	{
		Api("cmd", "updatemyscore", "fbid", fbid, "mode", "campaign", "level", level.ToString(), "score", score.ToString(), "medal_star", "1");
	}

	static Dictionary<string, object> Server(string fbid)
	{
		return (Dictionary<string, object>)Api("cmd", "getmygamedata", "fbid", fbid);
	}

	static long ServerScore(string fbid, int level)
	{
		var s = ((List<object>)Server(fbid)["scores"]).Cast<Dictionary<string, object>>().FirstOrDefault(d => (long)d["level"] == level);
		return s == null ? -1 : (long)s["score"];
	}

	// Level 1 won with this score: the generators stop at once and the last wave counts as made.
	static void Win(int score)
	{
		Application.LoadLevel(Scenes.Level1);
		Host.Frame();
		foreach (Generator g in Object.FindObjectsOfType(typeof(Generator))) g.SendMessage("GenerateDisable");
		GameControler.GeneratFinal = true;
		GameControler.Score = score;
		Settle(400);
	}

	// Frames with a pause each, so that picture loads (a file read on another thread) finish.
	static void Settle(int frames = 60)
	{
		for (int i = 0; i < frames; i++)
		{
			Host.Frame();
			Thread.Sleep(1);
		}
	}

	static void Tap(string name)
	{
		Rect r = Scenes.Objects[name].GetComponent<GUITexture>().pixelInset;
		var p = new Vector2(r.x + r.width / 2, r.y + r.height / 2);
		Host.MouseDown(p);
		Host.Frame();
		Host.MouseUp(p);
		Host.Frame();
	}

	static GUITexture Tex(string name) { return Scenes.Objects[name].GetComponent<GUITexture>(); }

	[Fact]
	public void LoginMergesTheServersDataAndLoadsFriendsAndPictures()
	{
		var data = Boot("2:Bob", "3:Cid");
		data.setLevelScore(1, 500);
		data.setLevelScore(2, 100);
		data.TimeShop = 3;
		Seed("1", 1, 300);
		Seed("1", 2, 800);
		Api("cmd", "setitem", "fbid", "1", "name", "fanshop", "value", "2");
		Win(600);
		Assert.True(Tex("LoginBTN").enabled);
		Tap("LoginBTN");
		Settle();
		Assert.True(FB.IsLoggedIn);
		Assert.Equal("Ann", GameDataManager.username);
		Assert.Equal(new[] { "Bob", "Cid" }, GameDataManager.friends.Select(f => ((Dictionary<string, object>)f)["first_name"]).ToArray());
		Assert.True(GameDataManager.myImage);
		Assert.All(GameDataManager.friends, f => Assert.True(((Dictionary<string, object>)f)["image"] as Texture));
		Assert.Equal(800, data.getLevelScore(2));
		Assert.Equal(600, ServerScore("1", 1));
		Assert.Equal(2, data.FanShop);
		Assert.Contains(((List<object>)Server("1")["items"]).Cast<Dictionary<string, object>>(), i => (string)i["name"] == "timeshop" && (long)i["value"] == 3);
		Assert.NotNull(GameDataManager.boardPlayersData);

		Transform login = Scenes.Objects["LoginBTN"].transform;
		Vector3 scale = login.localScale;
		login.SendMessage("OnMouseUp");
		Host.Frame();
		Assert.Equal(scale, login.localScale);
	}
}
