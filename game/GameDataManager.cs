/*
 * Keeps the player's progress, shop item counts and volume in a JSON tree saved to PlayerPrefs,
 * and also runs the Facebook features that sit on top of that data. A single persistent instance
 * is set up in Awake. It builds default local and online trees, loads the saved local tree, then
 * starts Facebook initialisation. After login, the server's copy is fetched into the online tree
 * and merged into the local one slot by slot, with the higher value winning. Score, medal and item
 * setters write the local tree, save it and, when logged in, post to the server. Friend data from
 * the Graph API goes into the static friends list, gets per-level scores from the server, is
 * sorted, and is cut into a small leaderboard window in boardPlayersData, which the invite and
 * brag methods then read.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GameDataManager : MonoBehaviour
{

    /// <summary>
    /// Holds the first instance that ran Awake. Any later copy destroys its own GameObject, so one
    /// manager survives scene loads.
    /// </summary>
    static GameDataManager instance;
    /// <summary>
    /// Set while a friends-score comparison is in flight, so a second call returns at once. It is
    /// cleared when prepareBoardData finishes or when the comparison cannot start.
    /// </summary>
    private bool IsCompareInitilized = false;
    /// <summary>
    /// Counts failed /me Graph requests. It is reset to zero on each login, and the check in
    /// FaceBookAPICallback allows three retries.
    /// </summary>
    private int faceBookAPIRetries = 0;

	/// <summary>
	/// Friend entries are dictionaries parsed from the /me response. Each one later gains an
	/// "image" texture and a "scores" tree keyed by mode, then by level number as a string.
	/// </summary>
	public static List<object> friends = null;
    /// <summary>
    /// Leaderboard window built by prepareBoardData: friends ranked above the player, then the
    /// player, then those below. FaceBookInvite and the brag trigger read it, so it must be
    /// prepared before they are called.
    /// </summary>
    public static List<object> boardPlayersData = null;
    /// <summary>
    /// Profile fields from the /me response. "first_name" is read for the username, the player's
    /// board entry and the brag messages.
    /// </summary>
    public static Dictionary<string, string> profile = null;
	public static Texture myImage;
	public static string username;
    /// <summary>
    /// Local tree: level counters, "items" counters, "game_Volume" and "scores"[mode][level] with
    /// id, score and medal_star. It is the tree saved to PlayerPrefs, and every getter reads from
    /// it.
    /// </summary>
    private WyrmTale.JSON myLocalDataContainer;
    /// <summary>
    /// Same shape as the local tree, but filled only from server replies and item posts. It is the
    /// other side of the merge in syncMyLocalAndOnlineGameData.
    /// </summary>
    private WyrmTale.JSON myOnlineDataContainer;
    /// <summary>
    /// Number of friends shown on each side of the player on the board. When one side runs short,
    /// the other side takes the unused slots.
    /// </summary>
    private const int boardRadius = 2;
    public const string gpmCampaign = "campaign";
    public const int campaignLevelCount = 72;

    public const string gpmSurvival = "survival";
    public const int survivalLevelCount = 12;

    /// <summary>
    /// Each entry gives a mode key and its level count. initialize builds one score slot per level
    /// from this list, and the sync loop walks the same slots. A mode added here therefore gets
    /// defaults and is merged without further changes.
    /// </summary>
    public static List<object> predefinedGameModes = new List<object>
    {
        new Dictionary<string, object>
        {
            { "modeName", gpmCampaign },
            { "levelCount", campaignLevelCount },
        },
        new Dictionary<string, object>
        {
            { "modeName", gpmSurvival },
            { "levelCount", survivalLevelCount },
        },
    };


    #region FaceBookFeed
    public const string FaceBookShareScoreMessage = "I gained {0} score in level {1} {2} mode.";
    public const string FaceBookShareScoreTitle = "Catch me if you can!";

    public const string BragImageURL = "";

    public const string FaceBookInviteMessage = "Puffero is puffing out all enemies.";
    public const string FaceBookInviteTitle = "Play Puffero with me!";

    /// <summary>
    /// Mode, level and score of the current brag run, stored as strings. Each chained feed post
    /// builds its message from them after the previous post returns.
    /// </summary>
    string bragMode;
    string bragLevel;
    string bragScore;

    /// <summary>
    /// The "IMBetter" formats take the player's name and score first, then the friend's. The
    /// "YOUAREBetter" formats reverse that order and are used when the friend scored more.
    /// </summary>
    public const string FaceBookIMBetterBragMessage = "I,{0}, have {1} score. {2}, you have {3} score.";
    public const string FaceBookIMBetterBragTitle = "I,{0}, won!";
    public const string FaceBookYOUAREBetterBragMessage = "{0}, you have {1} score. I,{2}, have {3} score.";
    public const string FaceBookYOUAREBetterBragTitle = "{0}, you won!";

    /// <summary>
    /// Pending friends for the brag chain. One entry is removed from the end per feed post, and the
    /// chain stops when the list is empty.
    /// </summary>
    List<WyrmTale.JSON> bragUsersList = null;

   

    #endregion

    private bool initialized = false;
    public bool Initialized
    {
        get
        {
            return initialized;
        }
    }

    private void Awake()
    {
        // A second manager that wakes while one already exists removes itself before touching any
        // shared state.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
		
        instance = this;
        // Data containers are built before FB.Init, so they already exist when the init callback
        // may run the login path.
        initialize();
		// The component stays disabled until FaceBookSetInit turns it back on after the Facebook
		// SDK has initialised.
		enabled = false;
		FB.Init(FaceBookSetInit, OnHideUnity);


    }

    public void initialize()
    {
        // Repeated calls return here, so the defaults and the saved data are loaded only once.
        if (Initialized)
            return;

        initialized = true;
        // These defaults only last until a save exists: loadLocalData at the end assigns the saved
        // JSON to this tree when PlayerPrefs holds one.
        myLocalDataContainer = new WyrmTale.JSON();
        myLocalDataContainer["levelCount"] = 0;
        myLocalDataContainer["levelCountSurvival"] = 0;
        myLocalDataContainer["items"] = new WyrmTale.JSON();
        (myLocalDataContainer["items"] as WyrmTale.JSON)["turboshop"] = 0;
        (myLocalDataContainer["items"] as WyrmTale.JSON)["tornadoshop"] = 0;
        (myLocalDataContainer["items"] as WyrmTale.JSON)["timeshop"] = 0;
        (myLocalDataContainer["items"] as WyrmTale.JSON)["fireshop"] = 0;
        (myLocalDataContainer["items"] as WyrmTale.JSON)["fanshop"] = 0;

        myLocalDataContainer["game_Volume"] = 1;

        myLocalDataContainer["scores"] = new WyrmTale.JSON();
        // Level keys are the strings "1" to levelCount, so campaign gets "1".."72" and survival
        // "1".."12". Each slot starts at id "0", score 0 and medal_star 0.
        for (int i = 0; i < predefinedGameModes.Count; i++)
        {
            var gameModeKey = Convert.ToString((predefinedGameModes[i] as Dictionary<string, object>)["modeName"]);
            var levelCount = Convert.ToInt32((predefinedGameModes[i] as Dictionary<string, object>)["levelCount"]);
            (myLocalDataContainer["scores"] as WyrmTale.JSON)[gameModeKey] = new WyrmTale.JSON();
            for (int j = 1; j <= levelCount; j++)
            {
                ((myLocalDataContainer["scores"] as WyrmTale.JSON)[gameModeKey] as WyrmTale.JSON)[j.ToString()] = new WyrmTale.JSON();
                ((((myLocalDataContainer["scores"] as WyrmTale.JSON)[gameModeKey] as WyrmTale.JSON)[j.ToString()] as WyrmTale.JSON)["id"]) = "0";
                ((((myLocalDataContainer["scores"] as WyrmTale.JSON)[gameModeKey] as WyrmTale.JSON)[j.ToString()] as WyrmTale.JSON)["score"]) = 0;
                ((((myLocalDataContainer["scores"] as WyrmTale.JSON)[gameModeKey] as WyrmTale.JSON)[j.ToString()] as WyrmTale.JSON)["medal_star"]) = 0;
            }
        }


        // Online defaults mirror the local ones, so the sync can read every slot even for levels
        // the server never returned.
        myOnlineDataContainer = new WyrmTale.JSON();
        myOnlineDataContainer["levelCount"] = 0;
        myOnlineDataContainer["levelCountSurvival"] = 0;
        myOnlineDataContainer["items"] = new WyrmTale.JSON();
        (myOnlineDataContainer["items"] as WyrmTale.JSON)["turboshop"] = 0;
        (myOnlineDataContainer["items"] as WyrmTale.JSON)["tornadoshop"] = 0;
        (myOnlineDataContainer["items"] as WyrmTale.JSON)["timeshop"] = 0;
        (myOnlineDataContainer["items"] as WyrmTale.JSON)["fireshop"] = 0;
        (myOnlineDataContainer["items"] as WyrmTale.JSON)["fanshop"] = 0;

        myOnlineDataContainer["game_Volume"] = 1;
        myOnlineDataContainer["scores"] = new WyrmTale.JSON();
        for (int i = 0; i < predefinedGameModes.Count; i++)
        {
            var gameModeKey = Convert.ToString((predefinedGameModes[i] as Dictionary<string, object>)["modeName"]);
            var levelCount = Convert.ToInt32((predefinedGameModes[i] as Dictionary<string, object>)["levelCount"]);
            (myOnlineDataContainer["scores"] as WyrmTale.JSON)[gameModeKey] = new WyrmTale.JSON();
            for (int j = 1; j <= levelCount; j++)
            {
                ((myOnlineDataContainer["scores"] as WyrmTale.JSON)[gameModeKey] as WyrmTale.JSON)[j.ToString()] = new WyrmTale.JSON();
                ((((myOnlineDataContainer["scores"] as WyrmTale.JSON)[gameModeKey] as WyrmTale.JSON)[j.ToString()] as WyrmTale.JSON)["id"]) = "0";
                ((((myOnlineDataContainer["scores"] as WyrmTale.JSON)[gameModeKey] as WyrmTale.JSON)[j.ToString()] as WyrmTale.JSON)["score"]) = 0;
                ((((myOnlineDataContainer["scores"] as WyrmTale.JSON)[gameModeKey] as WyrmTale.JSON)[j.ToString()] as WyrmTale.JSON)["medal_star"]) = 0;
            }
        }
		

        // Loading comes after the defaults are built, so a saved tree overrides them.
        loadLocalData();
    }

    public bool IsOnline
    {
        get
        {
            // Online status is simply the Facebook session state. Server posts in this class check
            // the same flag.
            return FB.IsLoggedIn;
        }
    }

    #region Local/Online data

    void saveLocalData()
    {
        // The whole local tree is written under the single key "GameData". Every setter calls
        // this, so each change is stored at once.
        string json = myLocalDataContainer.serialized;
        PlayerPrefs.SetString("GameData", json);
    }

    void loadLocalData()
    {
        string json = PlayerPrefs.GetString("GameData", string.Empty);
        // An empty string means nothing was saved yet, and the defaults from initialize stay in
        // place.
        if (string.Compare(json, string.Empty) != 0)
        {
            myLocalDataContainer.serialized = json;
        }
    }

    //Local Data End
    #endregion

    public int LevelCount
    {
        get
        {
            // Counts consecutive campaign levels from level 1 with a positive score, then adds one
            // to give the first unplayed level. Scores 300, 150, 0 at levels 1 to 3 give 3; all 72
            // scored gives 73.
            int tmpLevel = 0;
            string gameModeKey = gpmCampaign;
            int levelCount = campaignLevelCount;
            for (int i = 1; i <= levelCount; i++)
            {
                int tmpScore = Convert.ToInt32(((((myLocalDataContainer["scores"] as WyrmTale.JSON)[gameModeKey] as WyrmTale.JSON)[i.ToString()] as WyrmTale.JSON)["score"]).ToString());
                if (tmpScore <= 0)
                {
                    break;
                }
                tmpLevel++;
            }
            tmpLevel++;
            return tmpLevel;
        }
    }

    public int LevelCountSurvival
    {
        get
        {
            // Same walk for survival, but progress is judged by medal_star, not score. A level
            // with a score but zero medals ends the count there.
            int tmpLevel = 0;
            string gameModeKey = gpmSurvival;
            int levelCount = survivalLevelCount;
            for (int i = 1; i <= levelCount; i++)
            {
                int tmpStar = Convert.ToInt32(((((myLocalDataContainer["scores"] as WyrmTale.JSON)[gameModeKey] as WyrmTale.JSON)[i.ToString()] as WyrmTale.JSON)["medal_star"]).ToString());
                if (tmpStar <= 0)
                {
                    break;
                }
                tmpLevel++;
            }
            tmpLevel++;
            return tmpLevel;
        }
    }


    void saveOnlineItemData(string name, string value)
    {
        // Only logged-in players post. The online tree is updated too, so a later sync sees the
        // server already holding this value. The value is stored as a string, and the sync
        // converts it back with Convert.ToInt32.
        if (FB.IsLoggedIn)
        {
            (myOnlineDataContainer["items"] as WyrmTale.JSON)[name] = value;
            var paramsx = new Dictionary<string, string>();
            paramsx.Add("cmd", "setitem");
            paramsx.Add("fbid", FB.UserId.ToString());
            paramsx.Add("name", name);
            paramsx.Add("value", value);

            // Fire-and-forget post: no callback is given, so the reply is not inspected.
            Bradelin.MRServer.API("", Bradelin.HttpMethod.POST, null, paramsx);
        }

    }


    //Shop items (Coins , and TurboShop , TornadoShop , TimeShop , FireShop , FanShop
    public int Coins
    {
        get
        {
            // Coins live in the Soomla store inventory, not in the JSON tree, so they are neither
            // saved to PlayerPrefs nor merged by the sync here.
            return Soomla.Store.StoreInventory.GetItemBalance("currency_puffero");
        }
        set
        {
			// Turns the absolute value into a delta for GiveItem. A balance of 100 set to 150
			// gives 50; "Coins += 50" reads the balance, then sets it, so exactly 50 is given.
			int itemCount = value - Coins;
			Soomla.Store.StoreInventory.GiveItem ("currency_puffero" , itemCount);
        }
    }

    public int TurboShop
    {
        get
        {
            // Each shop property reads its counter from "items". Its setter writes the counter,
            // saves locally and posts it under the same lowercase key.
            return (myLocalDataContainer["items"] as WyrmTale.JSON).ToInt("turboshop");
        }
        set
        {
            (myLocalDataContainer["items"] as WyrmTale.JSON)["turboshop"] = value;
            saveLocalData();
            saveOnlineItemData("turboshop", value.ToString());
        }
    }

    public int TornadoShop
    {
        get
        {
            return (myLocalDataContainer["items"] as WyrmTale.JSON).ToInt("tornadoshop");
        }
        set
        {
            (myLocalDataContainer["items"] as WyrmTale.JSON)["tornadoshop"] = value;
            saveLocalData();
            saveOnlineItemData("tornadoshop", value.ToString());
        }
    }

    public int TimeShop
    {
        get
        {
            return (myLocalDataContainer["items"] as WyrmTale.JSON).ToInt("timeshop");
        }
        set
        {
            (myLocalDataContainer["items"] as WyrmTale.JSON)["timeshop"] = value;
            saveLocalData();
            saveOnlineItemData("timeshop", value.ToString());
        }
    }

    public int FireShop
    {
        get
        {
            return (myLocalDataContainer["items"] as WyrmTale.JSON).ToInt("fireshop");
        }
        set
        {
            (myLocalDataContainer["items"] as WyrmTale.JSON)["fireshop"] = value;
            saveLocalData();
            saveOnlineItemData("fireshop", value.ToString());
        }
    }

    public int FanShop
    {
        get
        {
            return (myLocalDataContainer["items"] as WyrmTale.JSON).ToInt("fanshop");
        }
        set
        {
            (myLocalDataContainer["items"] as WyrmTale.JSON)["fanshop"] = value;
            saveLocalData();
            saveOnlineItemData("fanshop", value.ToString());
        }
    }

    public float Game_Volume
    {
        get
        {
            // Volume is kept locally only: unlike the items, it is never posted to the server.
            return myLocalDataContainer.ToFloat("game_Volume");
        }
        set
        {
            myLocalDataContainer["game_Volume"] = value;
            saveLocalData();
        }
    }


    private void FaceBookSetInit()
    {
        enabled = true; // "enabled" is a property inherited from MonoBehaviour
        // If a session already exists at init time, the login flow runs without showing the login
        // dialog.
        if (FB.IsLoggedIn)
        {
            OnFaceBookLoggedIn();
        }
    }
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // start the game back up - we're getting focus again
            Time.timeScale = 1;
        }
    }

    private void OnFaceBookLoggedIn()
    {
        // Login starts three independent requests: the server copy of the game data, the profile
        // with friends, and the player's own picture.
        Util.Log("Logged in. ID: " + FB.UserId);
        getMyGameDataFromServer();
        // The retry counter is reset before the /me request, so each login gets a fresh set of
        // retries.
        faceBookAPIRetries = 0;
        FB.API("/me?fields=id,first_name,friends.fields(first_name,id)", HttpMethod.GET, FaceBookAPICallback);
        LoadPictureFaceBook(Util.GetPictureURL("me", 128, 128, null), getMyPictureFromFacebookCallback);
    }

    private void FaceBookLoginCallback(FBResult result)
    {
        // The result object is not read. Only the session state decides, so a cancelled or failed
        // login leaves everything unchanged.
        if (FB.IsLoggedIn)
        {
            OnFaceBookLoggedIn();
        }
    }

    public void FaceBookLogin()
    {
        // user_friends is requested because the /me query asks for the friends field.
        FB.Login("email,public_profile,user_friends", FaceBookLoginCallback);
    }





    //---------------------
    private void FaceBookAPICallback(FBResult result)
    {
        // With the post-increment, counter values 0, 1 and 2 each retry, giving at most three
        // extra requests per login. The retry query also asks for scores.
        if (result.Error != null)
        {
            Debug.LogError(result.Error);
            if (faceBookAPIRetries++ < 3)
                FB.API("/me?fields=id,first_name,scores,friends.fields(first_name,id)", HttpMethod.GET, FaceBookAPICallback);
            return;
        }

        // Profile and friends are parsed from the same response text. Picture loading for the
        // friends starts right after.
        profile = Util.DeserializeJSONProfile(result.Text);
        username = profile["first_name"];

        friends = Util.DeserializeJSONFriends(result.Text);
        initFriendsFaceBookPicture();
    }



    //---------------------

    delegate void LoadPictureFaceBookCallback(Texture texture);

    //from http://forum.unity3d.com/threads/generic-flexible-loadpicture-and-loadpicturearray-functions.165111/
    void LoadPictureFaceBook(string url, LoadPictureFaceBookCallback callback)
    {
        // Loading takes two steps: this Graph call returns JSON holding the picture URL, then a
        // coroutine downloads the image. An error in the first step is logged, and the callback is
        // never called.
        FB.API(url, HttpMethod.GET, result =>
        {
            if (result.Error != null)
            {
                Debug.LogError(result.Error);
                return;
            }

            var url2 = Util.DeserializePictureURLString(result.Text);
            StartCoroutine(LoadPictureFaceBookEnumerator(url2, callback));
            Debug.Log("StartCoroutine PASSED");
        });
    }

    IEnumerator LoadPictureFaceBookEnumerator(string url, LoadPictureFaceBookCallback callback)
    {
        WWW www = new WWW(url);
        yield return www;

        callback(www.texture);
    }



    private void getMyPictureFromFacebookCallback(Texture texture)
    {
        // A null texture starts the same request again, each time one comes back null. A loaded
        // texture goes into the static myImage, which prepareBoardData puts on the player's board
        // entry.
        if (texture == null)
        {
            LoadPictureFaceBook(Util.GetPictureURL("me", 128, 128, null), getMyPictureFromFacebookCallback);
            return;
        }
        myImage = texture;
    }

    //---------------------
    public void initFriendsFaceBookPicture()
    {
        // Needs friends to be set by FaceBookAPICallback. Friends that already have an "image" are
        // skipped, so calling this again only loads the missing pictures.
        int count = friends.Count;
        for (int i = 0; i < count; i++)
        {
            if (!(friends[i] as Dictionary<string, object>).ContainsKey("image"))
            {
                // The entry is captured in a per-iteration local, so each lambda writes to its own
                // friend's dictionary.
                var friend = friends[i] as Dictionary<string, object>;
                LoadPictureFaceBook(Util.GetPictureURL((friends[i] as Dictionary<string, object>)["id"].ToString(), 128, 128, null), (texture) =>
                {
                    AFriendFaceBookPictureCallback(friend, texture);
                });
            }
        }
    }

    private void AFriendFaceBookPictureCallback(Dictionary<string, object> friend, Texture texture)
    {
        // A null texture starts another request for the same friend. A loaded one is stored under
        // "image" in that friend's dictionary.
        if (texture == null)
        {
            LoadPictureFaceBook(Util.GetPictureURL(friend["id"].ToString(), 128, 128, null), (ltexture) =>
            {
                AFriendFaceBookPictureCallback(friend, ltexture);
            });
            return;
        }
        friend["image"] = texture;
    }



    public void FaceBookInvite(string Mode, int Level, int Score)
    {
        // The array is sized for every board entry, then the player's own id is skipped and the
        // array is shrunk to the ids actually kept. A board of five that includes the player gives
        // four ids.
        string[] invitedUsers = new string[boardPlayersData.Count];
        int arrayListPointer = 0;

        for (int i = 0; i < boardPlayersData.Count; i++)
        {
            string fbid = (boardPlayersData[i] as Dictionary<string, object>)["id"].ToString();
            if (fbid != FB.UserId)
            {
                invitedUsers[arrayListPointer] = fbid;
                arrayListPointer++;
            }
        }
        Array.Resize(ref invitedUsers, arrayListPointer);

        // Opens the request dialog for those ids without a callback, so no coins are granted here,
        // unlike onChallengeClicked.
        FB.AppRequest(message: FaceBookInviteMessage, to: invitedUsers
                        , filters: null, excludeIds: null, maxRecipients: null, data: "", title: FaceBookInviteTitle, callback: null);
    }

    void FaceBookInviteRequestCallback(FBResult result)
    {
        if (result != null)
        {
            var responseObject = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
            object obj = 0;
            if (responseObject.TryGetValue("cancelled", out obj))
            {
            }
            else if (responseObject.TryGetValue("request", out obj))
            {
            }
        }
    }

    //-------------------------

    void bragOnFaceBookTimeLineCallBack(FBResult result)
    {
        // Each successful feed post starts the next one. An error is logged and ends the chain,
        // leaving the remaining entries in bragUsersList.
        if (result.Error != null)
        {
            Debug.LogError(result.Error);
            return;
        }
        bragOnFreindsFaceBookTimeLineOneByOne();
    }


    public void shareOnMyFreindsFaceBookTimeLine(string Mode, int Level, int Score)
    {
        // Posts on the player's own feed. The link carries the player's id in challenge_brag.
        string firstName = profile["first_name"];
        string message = string.Format(FaceBookShareScoreMessage, Score.ToString(), Level.ToString(), Mode.ToString());
        string title = string.Format(FaceBookShareScoreTitle);
        FB.Feed(
            FB.UserId,
            "http://apps.facebook.com/" + FB.AppId + "/?challenge_brag=" + FB.UserId,
            message,
            title,
            "", "", "", "", string.Empty, ""
            );
    }

    public void triggerBragOnFreindsFaceBookTimeLineOneByOne(string Mode, int Level, int Score)
    {
        // Stores the run's values for the chain, then collects every other board entry with its
        // score for this mode and level. boardPlayersData should come from prepareBoardData for
        // the same mode and level, because that is where those score slots were created.
        bragMode = Mode;
        bragLevel = Level.ToString();
        bragScore = Score.ToString();

        bragUsersList = new List<WyrmTale.JSON>();
        for (var i = 0; i < boardPlayersData.Count; i++)
        {
            string fbid = (boardPlayersData[i] as Dictionary<string, object>)["id"].ToString();
            string first_name = (boardPlayersData[i] as Dictionary<string, object>)["first_name"].ToString();
            string scoreFriend = "";
            if (fbid != FB.UserId)
            {
                if (((boardPlayersData[i] as Dictionary<string, object>)["scores"] != null) && (((boardPlayersData[i] as Dictionary<string, object>)["scores"] as WyrmTale.JSON)[Mode] != null) && (((((boardPlayersData[i] as Dictionary<string, object>)["scores"] as WyrmTale.JSON)[Mode] as WyrmTale.JSON)[Level.ToString()] as WyrmTale.JSON)["score"] != null))
                    scoreFriend = (((((boardPlayersData[i] as Dictionary<string, object>)["scores"] as WyrmTale.JSON)[Mode] as WyrmTale.JSON)[Level.ToString()] as WyrmTale.JSON)["score"]).ToString();

                // An empty score string becomes "0", so Convert.ToInt32 in the chain always gets a
                // number.
                if (scoreFriend != null)
                {
                    scoreFriend.Trim();
                    if (scoreFriend == "")
                        scoreFriend = "0";
                }
                else
                    scoreFriend = "0";

                WyrmTale.JSON tmp = new WyrmTale.JSON();
                tmp["fbid"] = fbid;
                tmp["first_name"] = first_name;
                tmp["score"] = scoreFriend;
                bragUsersList.Add(tmp);
            }
        }
        bragOnFreindsFaceBookTimeLineOneByOne();
    }

    private void bragOnFreindsFaceBookTimeLineOneByOne()
    {
        // Ends the chain once every queued friend has been posted to, or when no trigger has set
        // up a list.
        if (bragUsersList == null || bragUsersList.Count <= 0)
            return;

        string myScore = bragScore;
        string myFirstName = profile["first_name"];

        // Takes the last entry, so friends are posted to in reverse board order.
        WyrmTale.JSON tmp = bragUsersList[bragUsersList.Count - 1];
        bragUsersList.RemoveAt(bragUsersList.Count - 1);


        string fbid = tmp["fbid"].ToString();
        string first_name = tmp["first_name"].ToString();
        string scoreFriend = tmp["score"].ToString();

        string message, title;
        if (Convert.ToInt32(myScore) >= Convert.ToInt32(scoreFriend))
        {
            message = string.Format(FaceBookIMBetterBragMessage, myFirstName, myScore, first_name, scoreFriend);
            title = string.Format(FaceBookIMBetterBragTitle, myFirstName);
        }
        else
        {
            message = string.Format(FaceBookYOUAREBetterBragMessage, first_name, scoreFriend, myFirstName, myScore);
            title = string.Format(FaceBookYOUAREBetterBragTitle, first_name);
        }
        Debug.Log("bragOnFreindsFaceBookTimeLineOneByOne");
        Debug.Log(message);
        Debug.Log(title);
        // Targets the friend's feed by fbid and passes the callback that continues the chain.
        FB.Feed(
            fbid,
            "http://apps.facebook.com/" + FB.AppId + "/?challenge_brag=" + FB.UserId,
            message,
            title,
            "", "", "", "", string.Empty, "",
            bragOnFaceBookTimeLineCallBack);
    }

    //--------------

    public int modifyItem(string ItemName, int count)
    {
        // Adds count to the named counter, saves and posts it, and returns the value before the
        // change. With 3 and -1, it stores 2 and returns 3. The name is used as given, while
        // getItem and setItem lowercase it, so callers should pass lowercase keys.
        int current = (myLocalDataContainer["items"] as WyrmTale.JSON).ToInt(ItemName);
        int newValue = current + count;
        (myLocalDataContainer["items"] as WyrmTale.JSON)[ItemName] = newValue;
        saveLocalData();
        saveOnlineItemData(ItemName, newValue.ToString());
        return current;
    }

    public int getItem(string ItemName)
    {
        // An item with no entry reads as 0 instead of failing.
        if ((myLocalDataContainer["items"] as WyrmTale.JSON)[ItemName.ToLower()] != null)
            return (myLocalDataContainer["items"] as WyrmTale.JSON).ToInt(ItemName.ToLower());
        else
            return 0;
    }

    public void setItem(string ItemName, int value)
    {	
        (myLocalDataContainer["items"] as WyrmTale.JSON)[ItemName.ToLower()] = value;
        saveLocalData();
        saveOnlineItemData(ItemName.ToLower(), value.ToString());
    }

    public int getLevelMedalStar(int levelNumber, string mode)
    {
        int medalCount = 0;
        // Each level of the path is checked, so an unknown mode or level returns 0.
        if ((myLocalDataContainer["scores"] as WyrmTale.JSON)[mode] != null && ((myLocalDataContainer["scores"] as WyrmTale.JSON)[mode] as WyrmTale.JSON)[levelNumber.ToString()] != null && (((myLocalDataContainer["scores"] as WyrmTale.JSON)[mode] as WyrmTale.JSON)[levelNumber.ToString()] as WyrmTale.JSON)["medal_star"] != null)
        {
            medalCount = (((myLocalDataContainer["scores"] as WyrmTale.JSON)[mode] as WyrmTale.JSON)[levelNumber.ToString()] as WyrmTale.JSON).ToInt("medal_star");
        }
        return medalCount;
    }

    public int getLevelMedalStar(int levelNumber)
    {
        return getLevelMedalStar(levelNumber, gpmCampaign);
    }

    public int setLevelCampaignStar(int levelNumber, int newStar)
    {
        // Only raises the stored stars and returns the old value. Old 2 with new 3 stores 3 and
        // returns 2; new 1 keeps 2. Stars are not posted here; updateScoreOnServer sends them with
        // the next score update for this level.
        int oldStar = (((myLocalDataContainer["scores"] as WyrmTale.JSON)[gpmCampaign] as WyrmTale.JSON)[levelNumber.ToString()] as WyrmTale.JSON).ToInt("medal_star");
        if (oldStar < newStar)
        {
            ((((myLocalDataContainer["scores"] as WyrmTale.JSON)[gpmCampaign] as WyrmTale.JSON)[levelNumber.ToString()] as WyrmTale.JSON)["medal_star"]) = newStar;
            saveLocalData();
        }
        return oldStar;
    }

    public int setSurvivalMedal(int levelNumber, int newMedal)
    {
        // Same keep-the-best rule for survival medals, which share the medal_star field.
        int oldMedal = (((myLocalDataContainer["scores"] as WyrmTale.JSON)[gpmSurvival] as WyrmTale.JSON)[levelNumber.ToString()] as WyrmTale.JSON).ToInt("medal_star");
        if (newMedal > oldMedal)
        {
            (((myLocalDataContainer["scores"] as WyrmTale.JSON)[gpmSurvival] as WyrmTale.JSON)[levelNumber.ToString()] as WyrmTale.JSON)["medal_star"] = newMedal;
            saveLocalData();
        }
        return oldMedal;
    }

    public int getLevelScore(int levelNumber, string mode)
    {
        // Unlike getLevelMedalStar, there are no null checks: mode and level must exist among the
        // slots built in initialize.
        int LScore = (((myLocalDataContainer["scores"] as WyrmTale.JSON)[mode] as WyrmTale.JSON)[levelNumber.ToString()] as WyrmTale.JSON).ToInt("score");
        return LScore;
    }

    public int getLevelScore(int levelNumber)
    {
        return getLevelScore(levelNumber, gpmCampaign);
    }

    public int setLevelScore(int levelNumber, int newScore, string mode)
    {
        // Keeps the best score, but posts to the server on every call using the stored values. If
        // 800 is stored and 600 is passed, nothing is saved, the server receives 800, and 800 is
        // returned.
        int currentLevelScore = (((myLocalDataContainer["scores"] as WyrmTale.JSON)[mode] as WyrmTale.JSON)[levelNumber.ToString()] as WyrmTale.JSON).ToInt("score");
        if (currentLevelScore < newScore)
        {
            (((myLocalDataContainer["scores"] as WyrmTale.JSON)[mode] as WyrmTale.JSON)[levelNumber.ToString()] as WyrmTale.JSON)["score"] = newScore;
            saveLocalData();
        }
        updateScoreOnServer(levelNumber, mode);
        return currentLevelScore;
    }

    public int setLevelScore(int levelNumber, int newScore)
    {
        return setLevelScore(levelNumber, newScore, gpmCampaign);
    }

    public void updateScoreOnServer(int level, string mode)
    {
        // Sends the stored score and medal_star of one slot. It does nothing while logged out.
        if (FB.IsLoggedIn)
        {
            var paramsx = new Dictionary<string, string>();
            paramsx.Add("cmd", "updatemyscore");
            paramsx.Add("fbid", FB.UserId.ToString());
            paramsx.Add("mode", mode);
            paramsx.Add("level", level.ToString());
            paramsx.Add("score", (((myLocalDataContainer["scores"] as WyrmTale.JSON)[mode] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON)["score"].ToString());
            paramsx.Add("medal_star", (((myLocalDataContainer["scores"] as WyrmTale.JSON)[mode] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON)["medal_star"].ToString());

            // The lambda captures level and mode for the callback, which only logs the reply.
            Bradelin.MRServer.API("", Bradelin.HttpMethod.POST, (Bradelin.BradelinResult r) => { onScoreSentToServer(r, level, mode); }, paramsx);
        }
    }

    void onScoreSentToServer(Bradelin.BradelinResult response, int level, string mode)
    {
		Debug.Log (response.Text);
    }

    public void getMyGameDataFromServer()
    {
        // Called from the login flow, so FB.UserId is set by the time it runs.
        var paramsx = new Dictionary<string, string>();
        paramsx.Add("cmd", "getmygamedata");
        paramsx.Add("fbid", FB.UserId.ToString());

        Bradelin.MRServer.API("", Bradelin.HttpMethod.POST, getMyGameDataFromServerCallback, paramsx);
    }

    void getMyGameDataFromServerCallback(Bradelin.BradelinResult result)
    {
        Debug.Log(result.Text);
        // The expected reply is a JSON object with an empty "error" and a "data" object holding a
        // "scores" list and an "items" list.
        if (result.Text != string.Empty)
        {
            var responseObject = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
            if (responseObject["error"].ToString() == string.Empty)
            {
                var data = responseObject["data"] as Dictionary<string, object>;

                //pars scores 
                if (data["scores"].ToString() != string.Empty)
                {
                    // Each score entry names its mode and level, and these are written into the
                    // matching slots built in initialize.
                    var scoresObj = (List<object>)data["scores"];
                    if (scoresObj.Count > 0)
                    {
                        foreach (var item in scoresObj)
                        {
                            int level = Convert.ToInt32((item as Dictionary<string, object>)["level"]);
                            string gamemode = (item as Dictionary<string, object>)["mode"].ToString();

                            (((myOnlineDataContainer["scores"] as WyrmTale.JSON)[gamemode] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON)["id"] = (item as Dictionary<string, object>)["id"];
                            (((myOnlineDataContainer["scores"] as WyrmTale.JSON)[gamemode] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON)["score"] = (item as Dictionary<string, object>)["score"];
                            (((myOnlineDataContainer["scores"] as WyrmTale.JSON)[gamemode] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON)["medal_star"] = (item as Dictionary<string, object>)["medal_star"];
                        }
                    }
                }
                //pars items 
                if (data["items"].ToString() != string.Empty)
                {
                    var itemsObj = (List<object>)data["items"];
                    if (itemsObj.Count > 0)
                    {
                        foreach (var item in itemsObj)
                        {
                            // Item values overwrite the online counters by name.
                            int value = Convert.ToInt32((item as Dictionary<string, object>)["value"]);
                            string itemName = (item as Dictionary<string, object>)["name"].ToString();
                            (myOnlineDataContainer["items"] as WyrmTale.JSON)[itemName] = value;
                        }
                    }
                }

                // The merge runs only after both lists have been applied to the online tree.
                syncMyLocalAndOnlineGameData();
            }
        }
    }

    void syncMyLocalAndOnlineGameData()
    {
        // Per slot, the higher score wins. If local is higher, local takes the server id and is
        // pushed. If online is higher, id, score and medal_star are copied down. Equal scores
        // leave the slot alone. With online 300 and local 450, local keeps 450, gains the server
        // id, and 450 is posted.
        foreach (var itemMode in GameDataManager.predefinedGameModes)
        {
            string itemModeName = (itemMode as Dictionary<string, object>)["modeName"].ToString();
            int levelCount = Convert.ToInt32((itemMode as Dictionary<string, object>)["levelCount"].ToString());
            for (int level = 1; level <= levelCount; level++)
            {
                int onlineScore = Convert.ToInt32((((myOnlineDataContainer["scores"] as WyrmTale.JSON)[itemModeName] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON)["score"].ToString());
                int localScore = Convert.ToInt32((((myLocalDataContainer["scores"] as WyrmTale.JSON)[itemModeName] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON)["score"].ToString());
                if (onlineScore < localScore)
                {
                    (((myLocalDataContainer["scores"] as WyrmTale.JSON)[itemModeName] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON)["id"] = (((myOnlineDataContainer["scores"] as WyrmTale.JSON)[itemModeName] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON)["id"];
                    updateScoreOnServer(level, itemModeName);
                }
                else if (onlineScore > localScore)
                {
                    (((myLocalDataContainer["scores"] as WyrmTale.JSON)[itemModeName] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON)["id"] = (((myOnlineDataContainer["scores"] as WyrmTale.JSON)[itemModeName] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON)["id"];
                    (((myLocalDataContainer["scores"] as WyrmTale.JSON)[itemModeName] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON)["score"] = (((myOnlineDataContainer["scores"] as WyrmTale.JSON)[itemModeName] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON)["score"];
                    (((myLocalDataContainer["scores"] as WyrmTale.JSON)[itemModeName] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON)["medal_star"] = (((myOnlineDataContainer["scores"] as WyrmTale.JSON)[itemModeName] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON)["medal_star"];
                }
            }
        }

        // Items follow the same rule, but only keys present in the online tree are visited: a
        // higher local value is posted, a higher online value is copied down.
        WyrmTale.JSON itemsOldOnline = (myOnlineDataContainer["items"] as WyrmTale.JSON);
        foreach (var itemKey in itemsOldOnline.Keys)
        {
            int onlineItemValue = Convert.ToInt32(itemsOldOnline[itemKey]);
            int localItemValue = Convert.ToInt32(((myLocalDataContainer["items"] as WyrmTale.JSON))[itemKey]);
            if (onlineItemValue < localItemValue)
            {
                saveOnlineItemData(itemKey, localItemValue.ToString());
            }
            else if (onlineItemValue > localItemValue)
            {
                ((myLocalDataContainer["items"] as WyrmTale.JSON))[itemKey] = onlineItemValue;
            }
        }
        // One save at the end covers every value pulled from the server.
        saveLocalData();
    }

    public void resetBoardData()
    {
        // After clearing, invites and brags need prepareBoardData to run again before they can use
        // the board.
        boardPlayersData = null;
    }

    /// <summary>
    /// Compare My And My FriendsScores
    /// </summary>
    public void compareMyAndMyFriendsScores(string mode, int level, int tmpScore)
    {
        // Only one comparison runs at a time. The flag is cleared at the end of prepareBoardData.
        if (IsCompareInitilized)
        {
            return;
        }
        IsCompareInitilized = true;
        Debug.Log("compareMyAndMyFriendsScores");
        // Without a login or a friends list, the flag is cleared at once so a later call can try
        // again.
        if (FB.IsLoggedIn && friends != null)
        {
            int count = friends.Count;
            for (int i = 0; i < count; i++)
            {
                // Gives each friend a scores[mode][level] slot with id "", score 0 and medal_star
                // 0. Sorting and the board then never meet a missing slot, and friends the server
                // does not return rank with 0.
                if (!(friends[i] as Dictionary<string, object>).ContainsKey("scores"))
                {
                    (friends[i] as Dictionary<string, object>)["scores"] = new WyrmTale.JSON();
                }
                if ((((friends[i] as Dictionary<string, object>)["scores"] as WyrmTale.JSON)[mode]) == null)
                {
                    ((friends[i] as Dictionary<string, object>)["scores"] as WyrmTale.JSON)[mode] = new WyrmTale.JSON();
                }
                if (((((friends[i] as Dictionary<string, object>)["scores"] as WyrmTale.JSON)[mode] as WyrmTale.JSON)[level.ToString()]) == null)
                {
                    (((friends[i] as Dictionary<string, object>)["scores"] as WyrmTale.JSON)[mode] as WyrmTale.JSON)[level.ToString()] = new WyrmTale.JSON();
                }

                if ((((((friends[i] as Dictionary<string, object>)["scores"] as WyrmTale.JSON)[mode] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON)["id"]) == null)
                {
                    (((((friends[i] as Dictionary<string, object>)["scores"] as WyrmTale.JSON)[mode] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON)["id"]) = string.Empty;
                }
                if (((((((friends[i] as Dictionary<string, object>)["scores"] as WyrmTale.JSON)[mode] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON)["score"])) == null)
                {
                    (((((friends[i] as Dictionary<string, object>)["scores"] as WyrmTale.JSON)[mode] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON)["score"]) = 0;
                }
                if (((((((friends[i] as Dictionary<string, object>)["scores"] as WyrmTale.JSON)[mode] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON)["medal_star"])) == null)
                {
                    (((((friends[i] as Dictionary<string, object>)["scores"] as WyrmTale.JSON)[mode] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON)["medal_star"]) = 0;
                }
            }


            // The ids are serialized with MiniJSON into a JSON array for the "friends" parameter.
            string[] fbids = new string[count];
            for (int i = 0; i < count; i++)
            {
                var friend = ((Dictionary<string, object>)friends[i]);
                fbids[i] = friend["id"].ToString();
            }

            var paramsx = new Dictionary<string, string>();
            paramsx.Add("cmd", "getfriendsscore");
            paramsx.Add("fbid", FB.UserId.ToString());
            paramsx.Add("mode", mode);
            paramsx.Add("level", level.ToString());
            paramsx.Add("friends", Facebook.MiniJSON.Json.Serialize(fbids));
            // mode, level and tmpScore are captured for the callback. tmpScore is the score just
            // played, not the stored best.
            Bradelin.MRServer.API("", Bradelin.HttpMethod.POST, (Bradelin.BradelinResult r) => { getFriendsScoresFromServerCallback(r, mode, level, tmpScore); }, paramsx);
        }
        else
        {
            IsCompareInitilized = false;
        }
    }

    void getFriendsScoresFromServerCallback(Bradelin.BradelinResult response, string mode, int level, int tmpScore)
    {
        Debug.Log("getFriendsScoresFromServerCallback");
        Debug.Log(response.Text);
        // The reply is parsed with WyrmTale.JSON. "data" is expected to be a list of entries with
        // fbid, id, score and medal_star.
        if (response.Text != string.Empty)
        {
            WyrmTale.JSON res = new WyrmTale.JSON();
            res.serialized = response.Text;

            if (res["error"].ToString() == string.Empty)
            {
                if (res["data"].ToString() != string.Empty)
                {
                    var data = res["data"] as List<object>;
                    foreach (WyrmTale.JSON scoreItem in data)
                    {
                        // Entries are matched to friends by Facebook id. An entry with no matching
                        // friend is ignored.
                        int fi = friends.FindIndex((obj) => {
                            return (((obj as Dictionary<string, object>))["id"].ToString() == scoreItem["fbid"].ToString());
                        });

                        if (fi >= 0)
                        {
                            (((((friends[fi] as Dictionary<string, object>)["scores"] as WyrmTale.JSON)[mode] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON)["id"]) = scoreItem["id"];
                            (((((friends[fi] as Dictionary<string, object>)["scores"] as WyrmTale.JSON)[mode] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON)["score"]) = scoreItem["score"];
                            (((((friends[fi] as Dictionary<string, object>)["scores"] as WyrmTale.JSON)[mode] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON)["medal_star"]) = scoreItem["medal_star"];
                        }
                    }
                }
            }
        }

        // Runs even for an empty reply, so the board is still built, from default scores, and the
        // guard flag is cleared.
        prepareBoardData(mode, level, tmpScore);
    }

    void prepareBoardData(string mode, int level, int tmpScore)
    {
        Debug.Log("prepareBoardData");
        //Sorting() * * * * * * * * * *
        int count = friends.Count;
        // Insertion sort by adjacent swaps into descending score order for this mode and level.
        // Scores 50, 90, 70 end as 90, 70, 50.
        object holder;
        for (int i = 1; i < count; i++)
        {
            for (int j = i; j > 0; j--)
            {

                int leftScore = ((((friends[j] as Dictionary<string, object>)["scores"] as WyrmTale.JSON)[mode] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON).ToInt("score");
                int rightScore = ((((friends[j - 1] as Dictionary<string, object>)["scores"] as WyrmTale.JSON)[mode] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON).ToInt("score");
                if (leftScore > rightScore)
                {
                    holder = friends[j];
                    friends[j] = friends[j - 1];
                    friends[j - 1] = holder;
                }
            }
        }

        // Finds the first friend whose score is at or below tmpScore, so the player ranks above
        // ties. For 90, 70, 50, 30, 10: tmpScore 60 gives 2, 95 gives 0, and 5 gives 5.
        int i2 = 0;
        for (; i2 < count; i2++)
        {
            if (friends[i2] == null
                || (((friends[i2] as Dictionary<string, object>)["scores"] as WyrmTale.JSON)[mode]) == null
                || (((((friends[i2] as Dictionary<string, object>)["scores"] as WyrmTale.JSON)[mode] as WyrmTale.JSON)[level.ToString()])) == null
                || ((((((friends[i2] as Dictionary<string, object>)["scores"] as WyrmTale.JSON)[mode] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON)["score"])) == null
                || (((((friends[i2] as Dictionary<string, object>)["scores"] as WyrmTale.JSON)[mode] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON)).ToInt("score") <= tmpScore)
                break;
        }

        List<object> list = new List<object>();
        List<object> upperList = new List<object>();
        int lower = boardRadius;
        int upper = boardRadius;

        // The player's entry copies the local scores through serialized, so setting tmpScore on
        // the copy leaves the local tree unchanged.
        Dictionary<string, object> me = new Dictionary<string, object>();
        me["id"] = FB.UserId;
        me["first_name"] = profile["first_name"];
        me["image"] = myImage;
        me["scores"] = new WyrmTale.JSON();
        (me["scores"] as WyrmTale.JSON).serialized = (myLocalDataContainer["scores"] as WyrmTale.JSON).serialized;
        (((me["scores"] as WyrmTale.JSON)[mode] as WyrmTale.JSON)[level.ToString()] as WyrmTale.JSON)["score"] = tmpScore;
        list.Add(me);

        // Takes up to boardRadius friends below the player. Each one that does not exist adds a
        // slot to the upper side.
        for (int j2 = 0; j2 < lower; j2++)
        {
            if (i2 + j2 < count)
                list.Add(friends[i2 + j2]);
            else
                upper = upper + 1;
        }

        // Fills from above in ascending index order. When the upper side runs out, another friend
        // below is taken instead. For 90, 70, 50, 30, 10 this gives 90, 70, player, 50, 30 at
        // tmpScore 60; player, 90, 70, 50, 30 at 95; and 70, 50, 30, 10, player at 5.
        for (int j3 = upper; j3 > 0; j3--)
        {//friendPos<Radius			
            if (i2 - j3 >= 0)
                upperList.Add(friends[i2 - j3]);
            else
            {
                if (i2 + lower < count)
                    list.Add(friends[i2 + lower]);
                lower = lower + 1;
            }
        }

        // The upper friends come first, followed by the player and the friends below.
        boardPlayersData = upperList;
        boardPlayersData.InsertRange(boardPlayersData.Count, list);

        // Clearing the flag allows the next comparison to start.
        IsCompareInitilized = false;
    }

    /// <summary>
    /// Invites that earned coins since this component was created. It is kept in memory only.
    /// </summary>
    int numberOfAllInvites = 0;
    public void onChallengeClicked()
    {
        // The cap is checked before the request, so a single request can take the total past 100.
        if (numberOfAllInvites > 100)
            return;

        // A logged-out player is sent to login first. FaceBookLoginCallbackInvite then reopens
        // this dialog.
        if (FB.IsLoggedIn)
        {
            FB.AppRequest(message: "Puffero ! Check it out."
                        , to: null
                        , filters: null, excludeIds: null, maxRecipients: null, data: "", title: FaceBookInviteTitle, callback: appRequestCallback);
        }
        else
        {
            FaceBookLoginInvite();
        }
    }

    public void onChallengeClickedNoCoin()
    {
        // Same dialog, but its callback only logs, so no coins are granted.
        FB.AppRequest(message: "Puffero ! Check it out."
                    , to: null
                    , filters: null, excludeIds: null, maxRecipients: null, data: "", title: FaceBookInviteTitle, callback: appRequestCallbackNoCoin);
    }


    public void appRequestCallback(FBResult result)
    {
        Util.Log("appRequestCallback");
        if (result != null)
        {
            // A "cancelled" key means nothing is granted. A "request" key means each id in "to"
            // earns 50 coins, so 3 recipients give 150 coins and add 3 to the counter.
            var responseObject = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
            object obj = 0;
            if (responseObject.TryGetValue("cancelled", out obj))
            {
                Util.Log("Request cancelled");
            }
            else if (responseObject.TryGetValue("request", out obj))
            {
                Util.Log("Request sent");
                var numberOfIvites = ((System.Collections.Generic.IEnumerable<object>)responseObject["to"]).Count();

				Coins += 50 * numberOfIvites;
                numberOfAllInvites += numberOfIvites;
            }
        }
    }

    public void appRequestCallbackNoCoin(FBResult result)
    {
        Util.Log("appRequestCallback");
    }

    private void FaceBookLoginCallbackInvite(FBResult result)
    {
        // On success, runs the normal login flow and then reopens the invite dialog.
        if (FB.IsLoggedIn)
        {
            OnFaceBookLoggedIn();
            onChallengeClicked();
        }
    }

    public void FaceBookLoginInvite()
    {
        // Same permissions as FaceBookLogin, but with the callback that continues into the invite.
        FB.Login("email,public_profile,user_friends", FaceBookLoginCallbackInvite);
    }
}
