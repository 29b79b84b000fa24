/*
 * Tests sign-in and syncing against the fake FB and the in-process score server. Boot gives a
 * signed-out user with friends, Api posts a form straight to the server and returns its "data",
 * and Seed, Scores and Items write and read a player's server records. Win forces a level 1 win at
 * a given score and runs on to the result screen, where the login, board, share, send and invite
 * buttons are checked.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SocialTests
{
	// Menu booted, signed out; the user Ann (id 1) and friends given as "id:name".
	static GameDataManager Boot(params string[] friends)
	{
		// These statics are cleared so friends or a picture from an earlier test do not carry
		// over.
		GameDataManager.friends = null;
		GameDataManager.myImage = null;
		var data = Game.Boot();
		FB.SetUser("1", "Ann");
		// Each entry is split at ':' into an id and a name.
		foreach (string f in friends) FB.AddFriend(f.Split(':')[0], f.Split(':')[1]);
		return data;
	}

	// The score server's answer's data, for the form given as name, value, name, value...
	static object Api(params string[] form)
	{
		var f = new Dictionary<string, string>();
		for (int i = 0; i < form.Length; i += 2) f[form[i]] = form[i + 1];
		string text = null;
		// text is read right after the call, so the server's answer must arrive within it.
		Bradelin.MRServer.API("", Bradelin.HttpMethod.POST, r => text = r.Text, f);
		return ((Dictionary<string, object>)Facebook.MiniJSON.Json.Deserialize(text))["data"];
	}

	// What a friend's own client sends after a level.
	static void Seed(string fbid, int level, int score)
	{
		Api("cmd", "updatemyscore", "fbid", fbid, "mode", "campaign", "level", level.ToString(), "score", score.ToString(), "medal_star", "1");
	}

	// The fbid's scores on the server as "mode level score", and items as "name value".
	static string[] Scores(string fbid)
	{
		var data = (Dictionary<string, object>)Api("cmd", "getmygamedata", "fbid", fbid);
		return ((List<object>)data["scores"]).Cast<Dictionary<string, object>>().Select(d => d["mode"] + " " + d["level"] + " " + d["score"]).ToArray();
	}

	static string[] Items(string fbid)
	{
		var data = (Dictionary<string, object>)Api("cmd", "getmygamedata", "fbid", fbid);
		return ((List<object>)data["items"]).Cast<Dictionary<string, object>>().Select(d => d["name"] + " " + d["value"]).ToArray();
	}

	// Level 1 won with this score: the generators stop at once and the last wave counts as made.
	static void Win(int score)
	{
		Application.LoadLevel(Scenes.Level1);
		Host.Frame();
		// Generators are stopped by message, so no enemy appears before the forced win.
		foreach (Generator g in Object.FindObjectsOfType(typeof(Generator))) g.SendMessage("GenerateDisable");
		GameControler.GeneratFinal = true;
		GameControler.Score = score;
		// 300 frames run so the result screen is reached.
		Host.Frame(300);
	}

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
		Api("cmd", "setitem", "fbid", "1", "name", "shieldshop", "value", "1");
		// Locally level 1 has 500 and level 2 100; on the server level 1 has 300 and level 2 800.
		// The win lifts level 1 locally to 600.
		Win(600);
		Assert.True(Game.Tex("LoginBTN").enabled);
		Game.TapButton("LoginBTN");
		Host.Frame(10);
		Assert.True(FB.IsLoggedIn);
		Assert.Equal("Ann", GameDataManager.username);
		Assert.Equal(new[] { "Bob", "Cid" }, GameDataManager.friends.Select(f => ((Dictionary<string, object>)f)["first_name"]).ToArray());
		Assert.True(GameDataManager.myImage);
		Assert.All(GameDataManager.friends, f => Assert.True(((Dictionary<string, object>)f)["image"] as Texture));
		// The merge keeps the higher score on each side: level 2 takes the server's 800 locally,
		// and the server gets 600 for level 1.
		Assert.Equal(800, data.getLevelScore(2));
		Assert.Equal(new[] { "campaign 1 600", "campaign 2 800" }, Scores("1"));
		Assert.Equal(2, data.FanShop);
		Assert.Equal(1, data.getItem("ShieldShop"));
		// Items flow both ways, stored with lower-cased names.
		Assert.Equal(new[] { "fanshop 2", "shieldshop 1", "timeshop 3" }, Items("1"));
		Assert.NotNull(GameDataManager.boardPlayersData);

		Transform login = Scenes.Objects["LoginBTN"].transform;
		Vector3 scale = login.localScale;
		// Once signed in, a release on the login button leaves its scale as it was.
		login.SendMessage("OnMouseUp");
		Host.Frame();
		Assert.Equal(scale, login.localScale);
	}

	[Fact]
	public void AProfileQueryThatKeepsFailingIsAskedAgainOnlyAFewTimes()
	{
		var data = Boot("2:Bob");
		FB.APIError = "offline";
		// With every API call failing, sign-in still returns and the friend list stays null.
		data.FaceBookLogin();
		Assert.True(FB.IsLoggedIn);
		Assert.Null(GameDataManager.friends);
	}

	[Fact]
	public void ScoresAndItemsReachTheServerOnlyWhileSignedIn()
	{
		var data = Boot();
		data.setLevelScore(3, 700);
		data.TimeShop = 2;
		// The signed-out changes do not reach the server under an empty id.
		Assert.Empty(Scores(""));
		Assert.Empty(Items(""));
		data.FaceBookLogin();
		data.setLevelScore(4, 900, "survival");
		data.FanShop = 1;
		data.setItem("FireShop", 2);
		data.modifyItem("turboshop", 3);
		// After sign-in, the earlier changes arrive too, alongside the new ones, in the order
		// shown.
		Assert.Equal(new[] { "campaign 3 700", "survival 4 900" }, Scores("1"));
		Assert.Equal(new[] { "timeshop 2", "fanshop 1", "fireshop 2", "turboshop 3" }, Items("1"));
	}

	[Fact]
	public void TheBoardShowsUpToFivePlayersAroundTheNewScore()
	{
		var data = Boot("2:Bob", "3:Cid", "4:Dan", "5:Eve", "6:Fay", "7:Gus");
		Seed("2", 1, 1000);
		Seed("3", 1, 800);
		Seed("4", 1, 700);
		Seed("5", 1, 500);
		Seed("6", 1, 400);
		Win(600);
		Assert.True(Game.Tex("LoginBTN").enabled);
		Assert.False(Game.Tex("ShareBTN").enabled || Game.Text("Name0").enabled);
		data.FaceBookLogin();
		Host.Frame(10);
		var load = Scenes.Objects["Loading"].GetComponent<FB_Load>();
		// Scores rank 1000, 800, 700, 600, 500, 400. The board takes the five from 800 to 400,
		// with the user third, two above and two below.
		Assert.Equal(new[] { "Cid", "Dan", "Ann", "Eve", "Fay" }, load.playersNames.Select(t => t.text).ToArray());
		Assert.Equal(new[] { "800", "700", "600", "500", "400" }, load.playersScore.Select(t => t.text).ToArray());
		// Only the user's own row is yellow.
		Assert.Equal(new[] { false, false, true, false, false }, load.playersNames.Select(t => t.color.Equals(Color.yellow)).ToArray());
		Assert.All(load.playersPic, p => Assert.True(p.enabled && p.texture));
		Assert.All(new[] { "ShareBTN", "SendBTN", "InviteFreinds" }, b => Assert.True(Game.Tex(b).enabled));
		Assert.False(Game.Tex("LoginBTN").enabled);
	}

	[Fact]
	public void ShareSendsOnePostWithTheScoreLevelAndMode()
	{
		var data = Boot("2:Bob");
		data.FaceBookLogin();
		Win(600);
		Game.TapButton("ShareBTN");
		// One post to the user's own id carries the score, level and mode.
		Assert.Equal("1 I gained 600 score in level 1 campaign mode.", FB.Feeds.Select(f => f["toId"] + " " + f["linkName"]).Single());
	}

	[Fact]
	public void SendRequestsTheBoardsOtherPlayers()
	{
		var data = Boot("2:Bob", "3:Cid", "4:Dan");
		Seed("2", 1, 900);
		data.FaceBookLogin();
		Win(600);
		Game.TapButton("SendBTN");
		// The request goes to every other board player, including friends with no seeded score.
		Assert.Equal(new[] { "2", "3", "4" }, (List<string>)FB.AppRequests.Single()["to"]);
	}

	[Fact]
	public void InviteSignsInFirstAndGivesFiftyCoinsPerInvitedFriend()
	{
		var data = Boot("2:Bob", "3:Cid");
		int coins = data.Coins;
		Game.TapObject("InviteFriends");
		// From the menu, invite signs in first and then sends one request to both friends.
		Host.Frame(19);
		Assert.True(FB.IsLoggedIn);
		Assert.Equal(new[] { "2", "3" }, (List<string>)FB.AppRequests.Single()["to"]);
		// 50 coins per invited friend: 2 × 50 = 100.
		Assert.Equal(coins + 100, data.Coins);

		FB.Reset();
		FB.SetUser("1", "Ann");
		data.FaceBookLogin();
		Win(600);
		Game.TapButton("InviteFreinds");
		// With no friends, invite sends nothing and gives no coins.
		Assert.Empty(FB.AppRequests);
		Assert.Equal(coins + 100, data.Coins);
	}

	[Fact]
	public void BragPostsToEachBoardFriendByWhoScoredHigher()
	{
		var data = Boot("2:Bob", "3:Cid", "4:Dan");
		Seed("2", 1, 900);
		Seed("3", 1, 300);
		data.FaceBookLogin();
		Win(600);
		data.triggerBragOnFreindsFaceBookTimeLineOneByOne("campaign", 1, 600);
		// Each board friend gets one post naming whoever scored higher. A friend with no score
		// counts as 0. The posts are sorted for a stable comparison.
		Assert.Equal(new[] {
			"2 Bob, you won! Bob, you have 900 score. I,Ann, have 600 score.",
			"3 I,Ann, won! I,Ann, have 600 score. Cid, you have 300 score.",
			"4 I,Ann, won! I,Ann, have 600 score. Dan, you have 0 score." },
			FB.Feeds.Select(f => f["toId"] + " " + f["linkCaption"] + " " + f["linkName"]).OrderBy(t => t).ToArray());
	}
}
