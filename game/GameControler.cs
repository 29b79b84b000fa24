/*
 * Runs one level of the game: it resets the shared static game state, reads saved shop items and
 * best scores from GameDataManager, and each frame redraws the score, the heart bar and the bonus
 * buttons. Other scripts change the static fields Score, Health, Enemys, GeneratFinal and the
 * bonus counters, and call the Show_Score and Bonus methods. Update reads those fields and, three
 * seconds after Start, starts Win, Lose or SurvaivalMenu. Those coroutines show the end panel,
 * save results through SetScore, animate stars, medals and the record banner while CuntFinalScore
 * counts the score up, and then set Time.timeScale to 0.
 */
using UnityEngine;
using System.Collections;
using System;
[System.Serializable]
public class GameControler : MonoBehaviour {
	/// <summary>
	/// Key for the saved scores, stars and medals in GameDataManager, and in campaign mode the
	/// value that picks which bonus is granted in Start.
	/// </summary>
	public int LevelNumber;
	public bool SurvivalMode;
	[System.NonSerialized]
	public static  bool Survival ;
	/// <summary>
	/// Together with MainGravity_X, this becomes Physics.gravity in Start, so the default pull is
	/// (0, -0.2, 0).
	/// </summary>
	public float MainGravity_Y = -0.2F;
	public float MainGravity_X;
	[System.NonSerialized]
	public static  int Score;
	/// <summary>
	/// The saved best score as read by SetScore before the new score is written; the end screens
	/// show the record banner when Score beats it.
	/// </summary>
	private int OldScore;
	[System.NonSerialized]
	public static  int  Enemys;
	[System.NonSerialized]
	public static  int  Health;
	[System.NonSerialized]
	public static  int  LevelCoin;
	
	public GameObject GUI_WIN;
	public GameObject GUI_Lose;
	public GameObject GUI_Survaival;
	
	private bool GameStart=false;
	[System.NonSerialized]
	public static  bool  GameWin;
	[System.NonSerialized]
	public static bool GameLose;
	
	[System.NonSerialized]
	public  static  bool GeneratFinal;
	
	public GameObject Score100;
	public GameObject Score500;
	public GameObject Score500_Negativ;
	public GameObject Score1000_Negativ;
	public GameObject Score5000_Negativ;
	public GameObject  ImpactEffect;
	public Transform Coin;
	
	/// <summary>
	/// Score needed for the second and third star on the win screen and in the saved star count.
	/// </summary>
	public int Star2_Score = 2000;
	public int Star3_Score = 3000;

	public GameObject[] FinalStars; 
	public GameObject NewRecord;
	public GameObject  PlatinMedal ;
	public Texture2D Gold2FinalTexture ;
	public Texture2D Gold3FinalTexture ; 
	public AudioClip Win_Audio;
	public AudioClip Lose_Audio;
	public AudioClip Star_Audio;
	public AudioClip HighScore_Audio;
	public AudioClip CuntScore_Audio;
	
	private GameObject Time_BTN;
	private GameObject Fan_BTN;
	private GameObject Tornado_BTN;
	private GameObject Friend_BTN;
	
	[System.NonSerialized]
	public static int BonusTime;
	[System.NonSerialized]
	public static int BonusFan;
	[System.NonSerialized]
	public static int BonusTornado;
	[System.NonSerialized]
	public static int BonusSucker;
	[System.NonSerialized]
	public static int BonusShield;
	[System.NonSerialized]
	public static int BonusFriend;
	[System.NonSerialized]
	public static bool TimeBonusShow;
	
	[System.NonSerialized]
	public static bool InMenu;
	[System.NonSerialized]
	public static bool InBTN;
	
	//HeartsBar
	private GameObject Heart0;
	private GameObject Heart1;
	private GameObject Heart2;
	private GameObject Heart3;
	private GameObject UnderHeart;
	public Texture2D Heart_Off;
 	private Texture2D Heart_On;
	/// <summary>
	/// Reference screen height for the heart bar offsets: yy is the real height divided by this, so
	/// the 50-pixel step scales with the screen.
	/// </summary>
	private float Screen_height = 900.0f;
	private float yy;
	/// <summary>
	/// Seconds one magnet pickup lasts: 15 by default and 30 when the magnet shop item is owned.
	/// </summary>
	private int BonusMagnetWait = 15;
	/// <summary>
	/// Set when the shield shop item is owned; a first shield pickup then counts twice, and
	/// BonusShieldOff keeps one level.
	/// </summary>
	private bool PowerShield = false;
	//Score
	private GameObject MyScore;
	/// <summary>
	/// Set only through SurvivalMedal; SurvaivalMenu maps 1 to 5 onto stars and anything above 5
	/// onto the platinum medal.
	/// </summary>
	int SurvivalMedalNumber;
	
	public bool Training;
	public GameDataManager GameDataManagerComponent;
	[System.NonSerialized]
	public static int BonusTimeShop;
	[System.NonSerialized]
	public static int BonusFanShop;
	[System.NonSerialized]
	public static int BonusTornadoShop;
	private GameObject AdManager;
	
	/// <summary>
	/// Runs as a coroutine, so the setup happens at once and GameStart only turns true after the
	/// three-second wait at the end.
	/// </summary>
	public IEnumerator Start () {
		
		GameDataManagerComponent = GameObject.Find("Startup").GetComponent("GameDataManager") as GameDataManager;
		// Clears the board data before any score for this level is read.
		GameDataManagerComponent.resetBoardData();
		// The stored integer becomes the listener volume, so a missing key gives 0 and mutes the
		// game.
		AudioListener.volume = PlayerPrefs.GetInt("Game_Volume");
		AdManager = GameObject.Find("AdManager");
		
		// Starting the ad coroutine early lets its half-second wait overlap the rest of the setup.
		StartCoroutine(RequestAD());
		
		BonusTime= 0;
		BonusFan = 0;
		BonusTornado = 0;
		BonusSucker =0;
		BonusShield =0;
		BonusFriend =0;
		if(!SurvivalMode)
		{
		// Campaign levels get one free bonus by range, with the bounds excluded: levels 2 to 14
		// and 46 to 59 get the fan, 16 to 29 the tornado and 31 to 44 the time bonus, while levels
		// 1, 15, 30, 45 and 60 and above get none.
		if(LevelNumber<15 && LevelNumber>1)		
			BonusFan = 1;
		if(LevelNumber<30 && LevelNumber>15)		
			BonusTornado = 1;
		if(LevelNumber<45 && LevelNumber>30)		
			BonusTime = 1;
		if(LevelNumber<60 && LevelNumber>45)		
			BonusFan = 1;
		}
		TimeBonusShow = false;
		// These statics keep the previous level's values across a scene load, so each one is reset
		// here before Update reads it.
		Score = 0;
		Enemys = 0;
		Health = 0;
		InMenu = false;
		InBTN = false;
		GameWin = false;
		GameLose = false;
		LevelCoin=0;
		
		GeneratFinal = false;
		Survival = SurvivalMode;
		//Buttons
		Time_BTN = GameObject.Find("TimeBTN");
		Fan_BTN = GameObject.Find("FanBTN");
		Tornado_BTN = GameObject.Find("TornadoBTN");
		Friend_BTN = GameObject.Find("FriendBTN");
		
		// For example, a 1800-pixel-tall screen gives yy = 2, so the heart bar shifts by 100
		// pixels instead of 50.
		yy = Screen.height / Screen_height;
		
		//Heart
		Heart0 = GameObject.Find("Heart0");
        // Heart0 is the extra heart and starts hidden by zero alpha; ExtraHeart makes it visible.
        var heartColor = Heart0.GetComponent<GUITexture>().color;
        heartColor.a = 0;
        Heart0.GetComponent<GUITexture>().color = heartColor;
		
		Heart1 = GameObject.Find("Heart1");
		Heart2 = GameObject.Find("Heart2");
		Heart3 = GameObject.Find("Heart3");
		
		// The filled heart texture is taken from Heart1 as placed in the scene, so Update can
		// switch each heart back to it.
		Heart_On = Heart1.GetComponent<GUITexture>().texture as Texture2D;
		UnderHeart = GameObject.Find("UnderHeart");
		// Moves UnderHeart up by one heart step; ExtraHeart moves it back down when the extra
		// heart is shown.
		StartCoroutine(SetUnderHeart());
				
		//Items	
		BonusTimeShop = GameDataManagerComponent.TimeShop;
		BonusFanShop = GameDataManagerComponent.FanShop;
		BonusTornadoShop = GameDataManagerComponent.TornadoShop;
		
		// Owned shop bonuses show their buttons at full alpha from the start instead of fading in.
		if(BonusTimeShop > 0)
		{
	        var color = Time_BTN.GetComponent<GUITexture>().color;
	        color.a = 1.0F;
	        Time_BTN.GetComponent<GUITexture>().color = color;
		}
		if(BonusFanShop > 0)
		{
	        var color = Fan_BTN.GetComponent<GUITexture>().color;
	        color.a = 1.0F;
	        Fan_BTN.GetComponent<GUITexture>().color = color;
		}
		if(BonusTornadoShop > 0)
		{
	        var color = Tornado_BTN.GetComponent<GUITexture>().color;
	        color.a = 1.0F;
	        Tornado_BTN.GetComponent<GUITexture>().color = color;
		}
		
		// Shop items are applied in a coroutine because the heart item needs a short wait before
		// ExtraHeart runs.
		StartCoroutine(SetUpdateItems());
		//Level Score
		if(!Training)
			if(SurvivalMode)
			GameObject.Find("BestScore").GetComponent<GUIText>().text = ""+GameDataManagerComponent.getLevelScore(LevelNumber, GameDataManager.gpmSurvival) ;
			else
			GameObject.Find("BestScore").GetComponent<GUIText>().text = ""+GameDataManagerComponent.getLevelScore(LevelNumber) ;
			
		MyScore = GameObject.Find("Score");

		// Gravity is global, so every rigidbody in the scene falls with this level's values.
		Physics.gravity = new Vector3(MainGravity_X, MainGravity_Y ,0);
		// Update skips the win and lose checks until this wait ends, so Health and Enemys have
		// three seconds to settle.
		yield return new WaitForSeconds (3);
		GameStart =true;
		
	}
	/// <summary>
	/// Hides the banner, then after half a second asks the ad object to load the interstitial; both
	/// calls need an object named AdManager in the scene.
	/// </summary>
	public IEnumerator RequestAD()
	{
		AdManager.SendMessage("HideBannerAD");
		yield return new WaitForSeconds(.5f);
		AdManager.SendMessage("CacheInterstitialAD");
	}
	public IEnumerator SetUpdateItems()
	{
		// With the shield item, the shield effect turns red and grows to 4 on x and y, and
		// PowerShield changes how BonusShieldSet and BonusShieldOff count.
		if(GameDataManagerComponent.getItem("ShieldShop")>0)//Shield
		{
			GameObject SR = GameObject.Find("Sheild_Effect");
			SR.GetComponent<Renderer>().material.SetColor("_TintColor", Color.red);
			Vector3 scale = SR.transform.localScale;
			scale.x = 4;
			scale.y = 4;
			SR.transform.localScale = scale;
			PowerShield = true;
		}
		// The magnet item doubles BonusMagnetWait and tints the magnet effect red.
		if(GameDataManagerComponent.getItem("MagnetShop")>0)//Magnet
		{
			BonusMagnetWait = 30;
			Renderer MR = GameObject.Find("MagnetEffect").GetComponent<Renderer>();
			MR.material.SetColor("_TintColor", Color.red);
		}
		else
			BonusMagnetWait = 15;
		
		if(GameDataManagerComponent.getItem("PowerpuffShop")>0)
		{
			GameObject.Find("Player").SendMessage("SetSuperPuffShop");
		}
		if(GameDataManagerComponent.getItem("HeartShop")>0)
		{
			// Waits the same 0.03 seconds as SetUnderHeart, so the UnderHeart inset change made by
			// ExtraHeart lands after the one SetUnderHeart waits for.
			yield return new WaitForSeconds(0.03f);
			ExtraHeart();
		}
		
	}
	/// <summary>
	/// Waits 0.03 seconds before changing the inset, then moves UnderHeart's pixel inset up by 50
	/// times yy and shortens it by the same amount, so the bottom edge stays in place.
	/// </summary>
	public IEnumerator SetUnderHeart()
	{
		yield return new WaitForSeconds(0.03f);
		//For more hear on screen
		Rect inset = UnderHeart.GetComponent<GUITexture>().pixelInset;
		inset.y += 50 * yy;
		inset.height -= 50 * yy;
		UnderHeart.GetComponent<GUITexture>().pixelInset = inset;
	}
	/// <summary>
	/// Grants one extra life by lowering Health to -1 from 0, shows Heart0, and lowers UnderHeart's
	/// inset by one step to cover it; Update undoes the display once Health rises above -1.
	/// </summary>
	public void ExtraHeart()
	{
		Health -= 1;
        var heartColor = Heart0.GetComponent<GUITexture>().color;
        heartColor.a = 1;
        Heart0.GetComponent<GUITexture>().color = heartColor;
		Rect inset = UnderHeart.GetComponent<GUITexture>().pixelInset;
		inset.y -= 50 * yy;
		inset.height += 50 * yy;
		UnderHeart.GetComponent<GUITexture>().pixelInset = inset;
		
	}
	
	/// <summary>
	/// Redraws the score and hearts every frame, even before GameStart, then runs the end checks
	/// and fades in the bonus buttons.
	/// </summary>
	public void Update () 
	{
		
		//SCORE
		MyScore.GetComponent<GUIText>().text = ""+Score;
		
		// After a loss, Health is pinned at 3 so all three hearts show as lost.
		if(GameLose == true)
			Health = 3;
		
		//Lives
		if(Health>-1)
		if(Heart0.GetComponent<GUITexture>().color.a != 0)
		{
	        // Reached once Health is above -1 while Heart0 is still visible: the extra heart is
	        // hidden and UnderHeart returns to its shorter inset, the same change SetUnderHeart
	        // makes.
	        var heartColor = Heart0.GetComponent<GUITexture>().color;
	        heartColor.a = 0;
	        Heart0.GetComponent<GUITexture>().color = heartColor;
			//for more hear on screen
			Rect inset = UnderHeart.GetComponent<GUITexture>().pixelInset;
			inset.y += 50 * yy;
			inset.height -= 50 * yy;
			UnderHeart.GetComponent<GUITexture>().pixelInset = inset;
			
		}
		
		// A heart turns off once Health reaches its index: with Health 2, Heart1 and Heart2 show
		// Heart_Off and Heart3 stays on.
		if (Health>=1)
			Heart1.GetComponent<GUITexture>().texture = Heart_Off;
		else
			Heart1.GetComponent<GUITexture>().texture = Heart_On;
		
		if (Health >=2)
			Heart2.GetComponent<GUITexture>().texture = Heart_Off;
		else
			Heart2.GetComponent<GUITexture>().texture = Heart_On;
		
		if(Health>=3)
			Heart3.GetComponent<GUITexture>().texture = Heart_Off;
		else
			Heart3.GetComponent<GUITexture>().texture = Heart_On;
		
		
		
		//WIN or lose
 		if(GameStart == true)
		{
			// Once a loss is set, the end checks stop, so Lose or SurvaivalMenu is started from
			// here only once.
			if(GameLose == true)
				return;
			// StartCoroutine runs Lose or Win up to its first yield before the flag below is set,
			// so the first call still sees the flag as false.
			if(!SurvivalMode)
			{
				if(Health>= 3 )
				{
					StartCoroutine(Lose());
					GameLose = true;
				}
				// The else belongs to the Enemys test, so GameWin drops back to false whenever
				// enemies remain after GeneratFinal; Win checks the flag again after its delay.
				if(GeneratFinal)
				if(Enemys<=0)
					{
						StartCoroutine(Win());
						GameWin = true;
					}
				else
					GameWin = false;
			}
			else
			{
				// In survival mode, three hits open the survival results instead of the lose
				// panel.
				if(Health>= 3 )
				{
					StartCoroutine(SurvaivalMenu());
					GameLose = true;
				}
			}
		}
		
		// Alpha rises by 0.02 a frame, so a button fades from 0 to 1 in about 50 frames.
		if(BonusTime>0 || BonusTimeShop > 0)//TIME BTN
		if(Time_BTN.GetComponent<GUITexture>().color.a < 1)
		{
	        var color = Time_BTN.GetComponent<GUITexture>().color;
	        color.a += 0.02f;
	        Time_BTN.GetComponent<GUITexture>().color = color;
		}
		
		if(BonusFan>0 || BonusFanShop > 0)//FAN BTN
		if(Fan_BTN.GetComponent<GUITexture>().color.a < 1)
		{
	        var color = Fan_BTN.GetComponent<GUITexture>().color;
	        color.a += 0.02f;
	        Fan_BTN.GetComponent<GUITexture>().color = color;
		}
		
		if(BonusTornado>0 || BonusTornadoShop > 0)//Tornado BTN
		if(Tornado_BTN.GetComponent<GUITexture>().color.a < 1)
		{
	        var color = Tornado_BTN.GetComponent<GUITexture>().color;
	        color.a += 0.02f;
	        Tornado_BTN.GetComponent<GUITexture>().color = color;
		}		
	}
	/// <summary>
	/// Only type 1 has an effect: it asks the ad object to show the banner.
	/// </summary>
	public void ShowAd(int type)
	{
		if(type == 1)
			AdManager.SendMessage("ShowBannerAD");
	}
	/// <summary>
	/// Ends a survival run: it shows the results panel, saves the score, reveals the medals earned,
	/// and then pauses the game.
	/// </summary>
	public IEnumerator SurvaivalMenu()
	{
		AdManager.SendMessage("HideBannerAD");
		yield return new WaitForSeconds(.5f);
		// Update sets GameLose right after starting this, so only InMenu tells a second call
		// apart; the first call sets InMenu and later calls stop here.
		if(GameLose == true && InMenu == true)
			yield break;
		GameLose = true;
		InMenu  = true;
		yield return new WaitForSeconds(1);
		GUI_Survaival.SetActive(true);
		// The panel's children are switched on one by one as well as the panel itself, and the
		// children of the object found as "Facebook" get the same treatment below.
		for(int i = 0; i< GUI_Survaival.transform.childCount; i++)//Turn on all the Game items
			GUI_Survaival.transform.GetChild(i).gameObject.SetActive(true);
		//Turn on FB GUI
		
		GameObject FB = GameObject.Find("Facebook");
		for(int i = 0; i< FB.transform.childCount; i++)//Turn on all the Game items
			FB.transform.GetChild(i).gameObject.SetActive(true);
		//ShowAd 
		ShowAd(1);
		
		// Needs an object named Loading that carries FB_Load; it receives the mode, level and
		// final score for the score board.
		FB_Load FB_LoadComponent= GameObject.Find("Loading").gameObject.GetComponent(typeof(FB_Load)) as FB_Load;
		//Show Score
		FB_LoadComponent.StartScoreBoardGUI(GameDataManager.gpmSurvival, LevelNumber, Score);
		
		//TURN OF GREN BTN IF NO NEXT LEVEL
		if(GameDataManagerComponent.LevelCountSurvival <= LevelNumber)
			GameObject.Find("IGM_NextLevel").gameObject.GetComponent<GUITexture>().enabled = false;
		
		//FreezTime
		Camera.main.gameObject.GetComponent<AudioSource>().volume = 0;
		// Every audio source is muted, then this object's own source is raised back to 1 so the
		// counting sound from CuntFinalScore can still play.
		GameObject.Find("SoundPlayer").gameObject.GetComponent<AudioSource>().volume = 0;
		AudioSource[] allsources = (AudioSource[])GameObject.FindObjectsOfType(typeof(AudioSource));
 	    foreach(AudioSource source in allsources)
			source.volume = 0;
		gameObject.GetComponent<AudioSource>().volume =1;
		AudioSource.PlayClipAtPoint(Win_Audio,new Vector3 (0,0,0));
 		
		
		// Stops player input while the results play.
		Player.PlayerDisable = true;
		
		// SetScore must run before the record check below, because it stores the old best in
		// OldScore before saving the new score.
		SetScore();
		// The count-up runs as its own coroutine beside the medal animation below.
		StartCoroutine(CuntFinalScore());
		NewRecord.gameObject.GetComponent<GUITexture>().enabled = false;
		
		FinalStars[0].gameObject.GetComponent<GUITexture>().enabled = false;
		FinalStars[1].gameObject.GetComponent<GUITexture>().enabled = false;
		FinalStars[2].gameObject.GetComponent<GUITexture>().enabled = false;
		PlatinMedal.gameObject.GetComponent<GUITexture>().enabled = false;
	    // Stars and medal are hidden first and revealed one at a time after this short wait.
	    yield return new WaitForSeconds(0.1f);	
		// Medal numbers map onto stars: 1 shows one star, 2 shows two, 3 to 5 show three, 4 and 5
		// swap the second star to Gold3FinalTexture, 5 also swaps the first to Gold2FinalTexture,
		// and above 5 only the platinum medal shows.
		if(SurvivalMedalNumber >0 && SurvivalMedalNumber <6 )//Star1
			{
			if(SurvivalMedalNumber >4)
				FinalStars[0].gameObject.GetComponent<GUITexture>().texture = Gold2FinalTexture;
			FinalStars[0].gameObject.GetComponent<GUITexture>().enabled = true;
			float MaxHight = FinalStars[0].gameObject.GetComponent<GUITexture>().pixelInset.height;
			float MaxWidth = FinalStars[0].gameObject.GetComponent<GUITexture>().pixelInset.width;
			Rect inset = FinalStars[0].gameObject.GetComponent<GUITexture>().pixelInset;
			inset.width = 0;
			inset.height = 0;
			FinalStars[0].gameObject.GetComponent<GUITexture>().pixelInset = inset;
			AudioSource.PlayClipAtPoint(Star_Audio,new Vector3 (0,0,0));
			// The star grows by 30 pixels in width and height each frame from zero until it
			// reaches its scene height; with a height of 120 this takes 4 frames.
			while(FinalStars[0].gameObject.GetComponent<GUITexture>().pixelInset.height < MaxHight)
			{
          	   Rect scaled = FinalStars[0].gameObject.GetComponent<GUITexture>().pixelInset;
          	   scaled.width = FinalStars[0].gameObject.GetComponent<GUITexture>().pixelInset.width + 30;
          	   scaled.height = FinalStars[0].gameObject.GetComponent<GUITexture>().pixelInset.height + 30;
          	   FinalStars[0].gameObject.GetComponent<GUITexture>().pixelInset= scaled;
			   yield return null;
			}
			// The last step can overshoot, so the size is set back to the exact values stored
			// before the animation.
			inset = FinalStars[0].gameObject.GetComponent<GUITexture>().pixelInset;
			inset.width = MaxWidth;
			inset.height = MaxHight;
			FinalStars[0].gameObject.GetComponent<GUITexture>().pixelInset = inset;
			}
		if(SurvivalMedalNumber >1 && SurvivalMedalNumber <6 )//Star2
			{
			yield return new WaitForSeconds(0.4f);
			
			if(SurvivalMedalNumber >3)
				FinalStars[1].gameObject.GetComponent<GUITexture>().texture = Gold3FinalTexture;
			FinalStars[1].gameObject.GetComponent<GUITexture>().enabled = true;
			
			AudioSource.PlayClipAtPoint(Star_Audio,new Vector3 (0,0,0));
			float MaxHight = FinalStars[1].gameObject.GetComponent<GUITexture>().pixelInset.height;
			float MaxWidth = FinalStars[1].gameObject.GetComponent<GUITexture>().pixelInset.width;
			Rect inset = FinalStars[1].gameObject.GetComponent<GUITexture>().pixelInset;
			inset.width = 0;
			inset.height = 0;
			FinalStars[1].gameObject.GetComponent<GUITexture>().pixelInset = inset;
			
		    	while(FinalStars[1].gameObject.GetComponent<GUITexture>().pixelInset.height < MaxHight)
			{
          	 	   Rect scaled = FinalStars[1].gameObject.GetComponent<GUITexture>().pixelInset;
          	 	   scaled.width = FinalStars[1].gameObject.GetComponent<GUITexture>().pixelInset.width + 30;
          	 	   scaled.height = FinalStars[1].gameObject.GetComponent<GUITexture>().pixelInset.height + 30;
          	  	  FinalStars[1].gameObject.GetComponent<GUITexture>().pixelInset= scaled;
			   	yield return null;
			}
			inset = FinalStars[1].gameObject.GetComponent<GUITexture>().pixelInset;
			inset.width = MaxWidth;
			inset.height = MaxHight;
			FinalStars[1].gameObject.GetComponent<GUITexture>().pixelInset = inset;
			}
			
			if(SurvivalMedalNumber >2 && SurvivalMedalNumber <6 )//Star3
			{
			yield return new WaitForSeconds(0.4f);
			
			AudioSource.PlayClipAtPoint(Star_Audio,new Vector3 (0,0,0));
			FinalStars[2].gameObject.GetComponent<GUITexture>().enabled = true;
			float MaxHight = FinalStars[2].gameObject.GetComponent<GUITexture>().pixelInset.height;
			float MaxWidth = FinalStars[2].gameObject.GetComponent<GUITexture>().pixelInset.width;
			Rect inset = FinalStars[2].gameObject.GetComponent<GUITexture>().pixelInset;
			inset.width = 0;
			inset.height = 0;
			FinalStars[2].gameObject.GetComponent<GUITexture>().pixelInset = inset;
			while(FinalStars[2].gameObject.GetComponent<GUITexture>().pixelInset.height < MaxHight)
			{
          	   Rect scaled = FinalStars[2].gameObject.GetComponent<GUITexture>().pixelInset;
          	   scaled.width = FinalStars[2].gameObject.GetComponent<GUITexture>().pixelInset.width + 30;
          	   scaled.height = FinalStars[2].gameObject.GetComponent<GUITexture>().pixelInset.height + 30;
          	  FinalStars[2].gameObject.GetComponent<GUITexture>().pixelInset= scaled;
			   yield return null;
			}
			inset = FinalStars[2].gameObject.GetComponent<GUITexture>().pixelInset;
			inset.width = MaxWidth;
			inset.height = MaxHight;
			FinalStars[2].gameObject.GetComponent<GUITexture>().pixelInset = inset;
			}

    	// The platinum medal uses the same grow-from-zero animation as the stars.
    	if(SurvivalMedalNumber >5)//PlatinMedal
			{
			yield return new WaitForSeconds(0.4f);
			PlatinMedal.gameObject.GetComponent<GUITexture>().enabled = true;
				AudioSource.PlayClipAtPoint(Star_Audio,new Vector3 (0,0,0));
			float MaxHight = PlatinMedal.gameObject.GetComponent<GUITexture>().pixelInset.height;
			float MaxWidth = PlatinMedal.gameObject.GetComponent<GUITexture>().pixelInset.width;
			Rect inset = PlatinMedal.gameObject.GetComponent<GUITexture>().pixelInset;
			inset.width = 0;
			inset.height = 0;
			PlatinMedal.gameObject.GetComponent<GUITexture>().pixelInset = inset;
			while(PlatinMedal.gameObject.GetComponent<GUITexture>().pixelInset.height < MaxHight)
			{
          	   Rect scaled = PlatinMedal.gameObject.GetComponent<GUITexture>().pixelInset;
          	   scaled.width = PlatinMedal.gameObject.GetComponent<GUITexture>().pixelInset.width + 30;
          	   scaled.height = PlatinMedal.gameObject.GetComponent<GUITexture>().pixelInset.height + 30;
          	  PlatinMedal.gameObject.GetComponent<GUITexture>().pixelInset= scaled;
			   yield return null;
			}
			inset = PlatinMedal.gameObject.GetComponent<GUITexture>().pixelInset;
			inset.width = MaxWidth;
			inset.height = MaxHight;
			PlatinMedal.gameObject.GetComponent<GUITexture>().pixelInset = inset;
			}
		yield return new WaitForSeconds(0.2f);
		// The banner starts at 1700 by 425 and shrinks by 160 and 40 pixels a frame; with a scene
		// height of 105 that is 8 frames, after which the size is snapped back to the stored
		// values.
		if(OldScore < Score)//New High Score
			{
			NewRecord.gameObject.GetComponent<GUITexture>().enabled = true;
			AudioSource.PlayClipAtPoint(HighScore_Audio,new Vector3 (0,0,0));
			
			float MaxHight = NewRecord.gameObject.GetComponent<GUITexture>().pixelInset.height;
			float MaxWidth = NewRecord.gameObject.GetComponent<GUITexture>().pixelInset.width;
			Rect inset = NewRecord.gameObject.GetComponent<GUITexture>().pixelInset;
			inset.width = 1700;
			inset.height = 425;
			NewRecord.gameObject.GetComponent<GUITexture>().pixelInset = inset;
			while(NewRecord.gameObject.GetComponent<GUITexture>().pixelInset.height > MaxHight)
			{
          	   Rect scaled = NewRecord.gameObject.GetComponent<GUITexture>().pixelInset;
          	   scaled.width = NewRecord.gameObject.GetComponent<GUITexture>().pixelInset.width - 160;
          	   scaled.height = NewRecord.gameObject.GetComponent<GUITexture>().pixelInset.height - 40;
          	  NewRecord.gameObject.GetComponent<GUITexture>().pixelInset= scaled;
			   yield return null;
			}
			inset = NewRecord.gameObject.GetComponent<GUITexture>().pixelInset;
			inset.height = MaxHight;
			inset.width = MaxWidth;
			NewRecord.gameObject.GetComponent<GUITexture>().pixelInset = inset;
            GameObject NewRecordFX  = GameObject.Find("NewRecordFX");
			NewRecordFX.SendMessage("Go"); 
			}
		// Pausing comes last because WaitForSeconds uses scaled time and would never finish once
		// timeScale is 0.
		Time.timeScale = 0;	
		
		// Frame yields still run while paused, so the loop keeps this coroutine alive until
		// something sets timeScale above 0, then ends one frame later.
		while(true)
		{
			if(Time.timeScale == 0)
				yield return null;
			else
			{
                 yield return null;
				 break;
			}
		}
	}
	/// <summary>
	/// Ends a campaign level with a win: after a short delay it shows the win panel, saves stars
	/// and score, animates the stars earned and the record banner, and then pauses the game.
	/// </summary>
	public IEnumerator Win()
	{
		// Update starts this every frame while the win holds, but sets GameWin only after the
		// first call reaches its first yield, so the later calls stop here.
		if(GameWin == true)
			yield break;
		yield return new WaitForSeconds(1.5f);
		// The win is confirmed only if no enemy reappeared and no loss happened during the 1.5
		// seconds.
		if(GameWin == true  && GameLose == false)
		{

			InMenu  = true;
			GUI_WIN.SetActive(true);
			for(int i = 0; i< GUI_WIN.transform.childCount; i++)//Turn on all the Game items
				GUI_WIN.transform.GetChild(i).gameObject.SetActive(true);
			
			// In training, the score board and the save are skipped.
			if(!Training)
			{
			GameObject FB = GameObject.Find("Facebook");
			for(int i = 0; i< FB.transform.childCount; i++)//Turn on all the Game items
				FB.transform.GetChild(i).gameObject.SetActive(true);

			FB_Load FB_LoadComponent= GameObject.Find("Loading").gameObject.GetComponent(typeof(FB_Load)) as FB_Load;
			FB_LoadComponent.StartScoreBoardGUI(GameDataManager.gpmCampaign, LevelNumber, Score);
			}
		//ShowAd 
		ShowAd(1);
		//FreezTime
		Camera.main.gameObject.GetComponent<AudioSource>().volume = 0;
		GameObject.Find("SoundPlayer").gameObject.GetComponent<AudioSource>().volume = 0;
		AudioSource[] allsources = (AudioSource[])GameObject.FindObjectsOfType(typeof(AudioSource));
 	    foreach(AudioSource source in allsources)
			source.volume = 0;
		gameObject.GetComponent<AudioSource>().volume =1;
		AudioSource.PlayClipAtPoint(Win_Audio,new Vector3 (0,0,0));
 		
		
		Player.PlayerDisable = true;
		// If SetScore is skipped, OldScore keeps its previous value, 0 at first, when the record
		// check below runs.
		if(!Training)
			SetScore();
		StartCoroutine(CuntFinalScore());
		NewRecord.gameObject.GetComponent<GUITexture>().enabled = false;
		
		FinalStars[0].gameObject.GetComponent<GUITexture>().enabled = false;
		FinalStars[1].gameObject.GetComponent<GUITexture>().enabled = false;
		FinalStars[2].gameObject.GetComponent<GUITexture>().enabled = false;
		
	    // The first star is always shown on a win; the second and third depend on Star2_Score and
	    // Star3_Score.
	    yield return new WaitForSeconds(0.5f);		
		//Star1
			{
			FinalStars[0].gameObject.GetComponent<GUITexture>().enabled = true;
			float MaxHight = FinalStars[0].gameObject.GetComponent<GUITexture>().pixelInset.height;
			float MaxWidth = FinalStars[0].gameObject.GetComponent<GUITexture>().pixelInset.width;
			Rect inset = FinalStars[0].gameObject.GetComponent<GUITexture>().pixelInset;
			inset.width = 0;
			inset.height = 0;
			FinalStars[0].gameObject.GetComponent<GUITexture>().pixelInset = inset;
			AudioSource.PlayClipAtPoint(Star_Audio,new Vector3 (0,0,0));
			while(FinalStars[0].gameObject.GetComponent<GUITexture>().pixelInset.height < MaxHight)
			{
          	   Rect scaled = FinalStars[0].gameObject.GetComponent<GUITexture>().pixelInset;
          	   scaled.width = FinalStars[0].gameObject.GetComponent<GUITexture>().pixelInset.width + 30;
          	   scaled.height = FinalStars[0].gameObject.GetComponent<GUITexture>().pixelInset.height + 30;
          	   FinalStars[0].gameObject.GetComponent<GUITexture>().pixelInset= scaled;
			   yield return null;
			}
			inset = FinalStars[0].gameObject.GetComponent<GUITexture>().pixelInset;
			inset.width = MaxWidth;
			inset.height = MaxHight;
			FinalStars[0].gameObject.GetComponent<GUITexture>().pixelInset = inset;
			}
    	// With the default thresholds, a score of 2500 shows two stars and 3000 or more shows
    	// three.
    	if(Score>=Star2_Score)//Star2
			{
			yield return new WaitForSeconds(0.5f);
			
			AudioSource.PlayClipAtPoint(Star_Audio,new Vector3 (0,0,0));
			FinalStars[1].gameObject.GetComponent<GUITexture>().enabled = true;
			float MaxHight = FinalStars[1].gameObject.GetComponent<GUITexture>().pixelInset.height;
			float MaxWidth = FinalStars[1].gameObject.GetComponent<GUITexture>().pixelInset.width;
			Rect inset = FinalStars[1].gameObject.GetComponent<GUITexture>().pixelInset;
			inset.width = 0;
			inset.height = 0;
			FinalStars[1].gameObject.GetComponent<GUITexture>().pixelInset = inset;
			
		    	while(FinalStars[1].gameObject.GetComponent<GUITexture>().pixelInset.height < MaxHight)
			{
          	 	   Rect scaled = FinalStars[1].gameObject.GetComponent<GUITexture>().pixelInset;
          	 	   scaled.width = FinalStars[1].gameObject.GetComponent<GUITexture>().pixelInset.width + 30;
          	 	   scaled.height = FinalStars[1].gameObject.GetComponent<GUITexture>().pixelInset.height + 30;
          	  	  FinalStars[1].gameObject.GetComponent<GUITexture>().pixelInset= scaled;
			   	yield return null;
			}
			inset = FinalStars[1].gameObject.GetComponent<GUITexture>().pixelInset;
			inset.width = MaxWidth;
			inset.height = MaxHight;
			FinalStars[1].gameObject.GetComponent<GUITexture>().pixelInset = inset;
			}
		if(Score>=Star3_Score)//Star3
			{
			yield return new WaitForSeconds(0.5f);
			
			AudioSource.PlayClipAtPoint(Star_Audio,new Vector3 (0,0,0));
			FinalStars[2].gameObject.GetComponent<GUITexture>().enabled = true;
			float MaxHight = FinalStars[2].gameObject.GetComponent<GUITexture>().pixelInset.height;
			float MaxWidth = FinalStars[2].gameObject.GetComponent<GUITexture>().pixelInset.width;
			Rect inset = FinalStars[2].gameObject.GetComponent<GUITexture>().pixelInset;
			inset.width = 0;
			inset.height = 0;
			FinalStars[2].gameObject.GetComponent<GUITexture>().pixelInset = inset;
			while(FinalStars[2].gameObject.GetComponent<GUITexture>().pixelInset.height < MaxHight)
			{
          	   Rect scaled = FinalStars[2].gameObject.GetComponent<GUITexture>().pixelInset;
          	   scaled.width = FinalStars[2].gameObject.GetComponent<GUITexture>().pixelInset.width + 30;
          	   scaled.height = FinalStars[2].gameObject.GetComponent<GUITexture>().pixelInset.height + 30;
          	  FinalStars[2].gameObject.GetComponent<GUITexture>().pixelInset= scaled;
			   yield return null;
			}
			inset = FinalStars[2].gameObject.GetComponent<GUITexture>().pixelInset;
			inset.width = MaxWidth;
			inset.height = MaxHight;
			FinalStars[2].gameObject.GetComponent<GUITexture>().pixelInset = inset;
			}


		
		yield return new WaitForSeconds(0.2f);
		// Same shrinking record banner as in SurvaivalMenu, shown only when the score beat the
		// best read in SetScore.
		if(OldScore < Score)//New High Score
			{
			NewRecord.gameObject.GetComponent<GUITexture>().enabled = true;
			AudioSource.PlayClipAtPoint(HighScore_Audio,new Vector3 (0,0,0));
			
			float MaxHight = NewRecord.gameObject.GetComponent<GUITexture>().pixelInset.height;
			float MaxWidth = NewRecord.gameObject.GetComponent<GUITexture>().pixelInset.width;
			Rect inset = NewRecord.gameObject.GetComponent<GUITexture>().pixelInset;
			inset.width = 1700;
			inset.height = 425;
			NewRecord.gameObject.GetComponent<GUITexture>().pixelInset = inset;
			while(NewRecord.gameObject.GetComponent<GUITexture>().pixelInset.height > MaxHight)
			{
          	   Rect scaled = NewRecord.gameObject.GetComponent<GUITexture>().pixelInset;
          	   scaled.width = NewRecord.gameObject.GetComponent<GUITexture>().pixelInset.width - 160;
          	   scaled.height = NewRecord.gameObject.GetComponent<GUITexture>().pixelInset.height - 40;
          	  NewRecord.gameObject.GetComponent<GUITexture>().pixelInset= scaled;
			   yield return null;
			}
			inset = NewRecord.gameObject.GetComponent<GUITexture>().pixelInset;
			inset.height = MaxHight;
			inset.width = MaxWidth;
			NewRecord.gameObject.GetComponent<GUITexture>().pixelInset = inset;
            GameObject NewRecordFX  = GameObject.Find("NewRecordFX");
			NewRecordFX.SendMessage("Go"); 
			}
		// Paused last for the same reason as in SurvaivalMenu: the waits above run on scaled time.
		Time.timeScale = 0;
		
		while(true)
		{
			if(Time.timeScale == 0)
				yield return null;
			else
			{
                 yield return null;
				 break;
			}
		}
		}
		else
			yield break;
			
	}
	
	/// <summary>
	/// Saves the result for the current mode and fills the final texts; the displayed best is read
	/// before the new score is written, so it shows the old best.
	/// </summary>
	public void SetScore()
	{
		if(!SurvivalMode)
		{
			// The stored stars need a score at or above the threshold, as the win screen shows them,
			// and anything below Star2_Score saves 1 star.
			if(Score >= Star3_Score)
				GameDataManagerComponent.setLevelCampaignStar(LevelNumber, 3);
			else if(Score >= Star2_Score)
				GameDataManagerComponent.setLevelCampaignStar(LevelNumber, 2);
			else
				GameDataManagerComponent.setLevelCampaignStar(LevelNumber, 1);
			
		// Coins from this level are added to the saved total only here, so a lost campaign level
		// keeps none.
		GameDataManagerComponent.Coins = GameDataManagerComponent.Coins + LevelCoin;
		GameObject.Find("FinalHighScore").GetComponent<GUIText>().text = ""+GameDataManagerComponent.getLevelScore(LevelNumber) ;
		GameObject.Find("CoinNum").GetComponent<GUIText>().text = " "+LevelCoin;
		// Reading the old best before setLevelScore is what makes the OldScore < Score test in the
		// end screens work.
		OldScore  = GameDataManagerComponent.getLevelScore(LevelNumber);
		GameDataManagerComponent.setLevelScore(LevelNumber, Score);
		}
		else
		{
		GameDataManagerComponent.Coins = GameDataManagerComponent.Coins + LevelCoin;
		GameObject.Find("FinalHighScore").GetComponent<GUIText>().text = ""+GameDataManagerComponent.getLevelScore(LevelNumber,GameDataManager.gpmSurvival) ;
		GameObject.Find("CoinNum").GetComponent<GUIText>().text = " "+LevelCoin;
		OldScore  = GameDataManagerComponent.getLevelScore(LevelNumber, GameDataManager.gpmSurvival);
		GameDataManagerComponent.setLevelScore(LevelNumber, Score, GameDataManager.gpmSurvival);
		}
	}
	
	
	/// <summary>
	/// Slides the NextLevel image in from the left, holds it, and slides it out, but only when
	/// LevelNumber is at least LevelCountSurvival.
	/// </summary>
	public IEnumerator NextLevelAvailableSurvival()
	{
		if(GameDataManagerComponent.LevelCountSurvival < LevelNumber+1)
		{
		    yield return new WaitForSeconds(3);
			GUITexture NextLevelGUI = GameObject.Find("NextLevel").GetComponent<GUITexture>();
			NextLevelGUI.enabled = true;
			// Target left edge centres the image on one 4.8th of the screen width; with a width of
			// 960 and an image width of 200 it is 100.
			float pos = Screen.width/ 4.8f - NextLevelGUI.pixelInset.width/2;
			while(NextLevelGUI.pixelInset.x < pos)
			{
				// The slide moves 30 pixels per frame and holds still while the game is paused.
				if(Time.timeScale == 0)
					yield return null;
				else
				{
                    Rect pixel = NextLevelGUI.pixelInset;
					pixel.x = NextLevelGUI.pixelInset.x + 30;
                    NextLevelGUI.pixelInset = pixel;
					yield return null;
				}
			}
				Rect pixelF = NextLevelGUI.pixelInset;
				pixelF.x = pos;
				NextLevelGUI.pixelInset = pixelF;
				// The hold uses scaled time, so it does not count down while paused.
				yield return new WaitForSeconds(2);
			// Slides out at the same speed until the left edge passes -500, then hides the image.
			while(NextLevelGUI.pixelInset.x > -500)
			{
				if(Time.timeScale == 0)
					yield return null;
				else
				{
                    Rect pixel = NextLevelGUI.pixelInset;
					pixel.x = NextLevelGUI.pixelInset.x - 30;
                    NextLevelGUI.pixelInset = pixel;
					yield return null;
				}
			}
			(NextLevelGUI.gameObject.GetComponent<GUITexture>()).enabled = false;
			
		}
	}

	/// <summary>
	/// Stores the medal for SurvaivalMenu and saves it for this level at once.
	/// </summary>
	public void SurvivalMedal(int MedalNumber)
	{
		SurvivalMedalNumber = MedalNumber;
		GameDataManagerComponent.setSurvivalMedal(LevelNumber, SurvivalMedalNumber);
	}
	
	
	/// <summary>
	/// Counts the final score up on screen in steps sized by the score, playing the count sound
	/// while it runs; it advances by frame yields, so it keeps going after Time.timeScale is set to
	/// 0.
	/// </summary>
	public IEnumerator CuntFinalScore()
	{
		GameObject FS = GameObject.Find("FinalScore");
		int CuntScore = 0;
		GetComponent<AudioSource>().clip =CuntScore_Audio;
		
		// A zero score is shown at once with no sound.
		if(Score == 0)
		{
			CuntScore = 0;
		    FS.GetComponent<GUIText>().text = ""+CuntScore;
			yield break;
		}
		
		int CuntFee = 0;
		// Step size by score: below 10000 it is 100, below 30000 it is 200, below 100000 it is
		// 1000, below 250000 it is 2000, otherwise 4000.
		if(Score < 30000)
			if(Score< 10000)
				CuntFee = 100;
			else
				CuntFee = 200;
		else
			if(Score< 100000)
				CuntFee = 1000;
			else
				if(Score< 250000)
					CuntFee = 2000;
				else
					CuntFee = 4000;
		
		// The loop stops one step short and the exact score is set after it; for 2500 it shows 100
		// up to 2400 over 24 frames and then 2500, and a score of 50 goes straight to 50.
		while(CuntScore < Score-CuntFee)
		{
			 if(!GetComponent<AudioSource>().isPlaying)
				GetComponent<AudioSource>().Play();
			 CuntScore =  CuntScore +CuntFee;
		     FS.GetComponent<GUIText>().text = ""+CuntScore;
			yield return null;
		}
		CuntScore = Score;
		FS.GetComponent<GUIText>().text = ""+CuntScore;
		
	}
	
	/// <summary>
	/// Ends a campaign level with a loss: it shows the lose panel and the coin total, mutes the
	/// scene, plays the lose sound and pauses; survival mode is handed to SurvaivalMenu.
	/// </summary>
	public IEnumerator Lose()
	{
		// Survival mode leads to the same results as losing three hearts there.
		if(SurvivalMode)
		{	
			StartCoroutine(SurvaivalMenu());
			yield break;
		}
			
		// Stops a repeated call once the lose panel is already open.
		if(GameLose == true && InMenu == true)
			yield break;
		GameLose = true;
		yield return new WaitForSeconds(1);
		InMenu  = true;
		GUI_Lose.SetActive(true);
		for(int i = 0; i< GUI_Lose.transform.childCount; i++)//Turn on all the Game items
			GUI_Lose.transform.GetChild(i).gameObject.SetActive(true);
		// Shows the saved coin total; LevelCoin is not added on a loss.
		GameObject.Find("CoinNumL").GetComponent<GUIText>().text = " "+GameDataManagerComponent.Coins;
		
		//FreezTime
		Camera.main.gameObject.GetComponent<AudioSource>().volume = 0;
		GameObject.Find("SoundPlayer").gameObject.GetComponent<AudioSource>().volume = 0;
		AudioSource[] allsources = (AudioSource[])GameObject.FindObjectsOfType(typeof(AudioSource));
 	    foreach(AudioSource source in allsources)
			source.volume = 0;
		gameObject.GetComponent<AudioSource>().volume =1;
		// Played as a one-shot on this object's source, which was raised back to 1 after muting
		// all sources.
		gameObject.GetComponent<AudioSource>().PlayOneShot(Lose_Audio);
		
		Player.PlayerDisable = true;
		
		//Show AD
		ShowAd(1);
		
	    yield return new WaitForSeconds(0.1f);	
		// The pause waits a tenth of a second on scaled time so the panel and sound start first.
		Time.timeScale = 0;	
	}
	
	/// <summary>
	/// Adds 100 points and spawns the +100 effect at the given spot, but only while the level is
	/// neither won nor lost.
	/// </summary>
	public void Show_Score(Vector3 Pos) 
	{
		if(GameWin == false && GameLose ==  false)
		{
    		Score = Score + 100;
    		Instantiate (Score100, Pos, Quaternion.identity);
		}
	}
	public void Show_Score_Negativ(Vector3 Pos)
	{
		if(GameWin == false && GameLose ==  false)
		{
    		Instantiate (Score500_Negativ, Pos, Quaternion.identity);
			// The effect always spawns, but points are taken only while Health is 3 or less, and
			// Score never drops below 0.
			if(Health <= 3)
			{
				Score = Score - 500;
				if(Score < 0)
					Score = 0;
			}
		}
	}
	public void Show_Score_Negativ1000(Vector3 Pos)
	{
		if(GameWin == false && GameLose ==  false)
		{
    		Instantiate (Score1000_Negativ, Pos, Quaternion.identity);
			if(Health <= 3)
			{
				Score = Score - 1000;
				if(Score < 0)
					Score = 0;
			}
		}
	}
	
	public void Show_Score500(Vector3 Pos2) 
	{
		if(GameWin == false && GameLose ==  false)
		{
    		Score = Score + 500;
    		Instantiate (Score500, Pos2, Quaternion.identity);
		}
	}
	/// <summary>
	/// Survival penalty of 5000 points, clamped at 0, with no Health check.
	/// </summary>
	public void SurvivalScoreNegativ(Vector3 Pos2)
	{
		if(GameWin == false && GameLose ==  false)
		{
    		Instantiate (Score5000_Negativ, Pos2, Quaternion.identity);
			Score = Score - 5000;
			if(Score < 0)
				Score = 0;
		}
		
	}
	
    public void ImpactFxShow(Vector3 Pos)
	{
		Instantiate (ImpactEffect, Pos, Quaternion.identity);
	}
	public void CoinCreator(Vector3 Pos2)
	{
		Transform Clone = (Transform)Instantiate (Coin, Pos2, Quaternion.identity);
		// The new coin gets a downward push of 120 when it is spawned; the cast expects the Coin
		// prefab to be given as a Transform.
		Clone.GetComponent<Rigidbody>().AddForce (0, - 120, 0);
	}
	/// <summary>
	/// Magnet pickups stack as a counter: each adds one and removes it after BonusMagnetWait
	/// seconds, and the effect is hidden only at zero.
	/// </summary>
	public IEnumerator BonusSuckerSet()
	{
		BonusSucker = BonusSucker+1;
		GameObject.Find("MagnetEffect").GetComponent<Renderer>().enabled = true;
		// For example, pickups at 0 and 10 seconds with the 15-second wait keep the magnet on
		// until 25 seconds.
		yield return new WaitForSeconds(BonusMagnetWait);
		BonusSucker = BonusSucker- 1;
		if(BonusSucker<=0)
		GameObject.Find("MagnetEffect").GetComponent<Renderer>().enabled = false;
	}
	
	/// <summary>
	/// Each pickup adds a shield level; with PowerShield the first pickup from zero adds two, so it
	/// can absorb one extra hit.
	/// </summary>
	public void BonusShieldSet()
	{
		if(PowerShield)
			if(BonusShield == 0)
				BonusShield = BonusShield+2;
			else
				BonusShield = BonusShield+1;
		else
		BonusShield = BonusShield+1;
		GameObject.Find("Sheild_Effect").GetComponent<Renderer>().enabled = true;
		GameObject.Find("Sheild_Effect").GetComponent<Collider>().enabled = true;
		// Each pickup schedules its own drop after 45 seconds, so overlapping pickups expire one
		// at a time.
		Invoke("BonusShieldDown", 45);
	}
	
    /// <summary>
    /// Removes one shield level and hides the shield effect and its collider when none remain,
    /// keeping the count from going below 0.
    /// </summary>
    public void BonusShieldDown()
	{
		BonusShield = BonusShield - 1;
		if(BonusShield<=0)
		{
			BonusShield = 0;
	   		GameObject.Find("Sheild_Effect").GetComponent<Renderer>().enabled = false;
			GameObject.Find("Sheild_Effect").GetComponent<Collider>().enabled = false;
		}
	}
	/// <summary>
	/// Breaks the shield at once and cancels every pending timed drop; with PowerShield and more
	/// than one level, a single level is kept and the effect stays on.
	/// </summary>
	public void BonusShieldOff()
	{
		CancelInvoke("BonusShieldDown");
		if(PowerShield)
			if(BonusShield>1)
				BonusShield = 1;
			else
				BonusShield = 0;
		else
			BonusShield =0;
		if(BonusShield == 0)
		{
	   		GameObject.Find("Sheild_Effect").GetComponent<Renderer>().enabled = false;
			GameObject.Find("Sheild_Effect").GetComponent<Collider>().enabled = false;
		}
	}
	/// <summary>
	/// After 0.3 seconds, counts the friend bonus and sends Come to the object named Friend.
	/// </summary>
	public IEnumerator BonusFriendSet()
	{	
		yield return new WaitForSeconds(.3f);
		BonusFriend = BonusFriend + 1;
    	GameObject Friend = GameObject.Find("Friend");
		Friend.SendMessage("Come");	
	}
}
