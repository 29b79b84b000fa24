/*
 * Builds every scene in code when the host loads it. Register maps each scene name to a build
 * method, and each build starts with Begin, which empties Objects, adds the Startup object only
 * when none exists, and adds an orthographic main camera. BuildMenu and Level then create objects
 * through small helpers that all go through Obj, so each object lands in Objects, and they set the
 * game scripts' public fields directly. Fx and Enemy hand finished objects to Host.Prefab as
 * templates for Instantiate. ScreenPoint maps a world point to the pixel coordinates that Program
 * passes to Host's mouse calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// The scenes a Unity project would keep as files, built in code; the example and the tests share them.
public static class Scenes
{
	/// <summary>
	/// Each index is its scene's position in Register's AddScene calls, counting from 0.
	/// </summary>
	public const int Menu = 0, Level1 = 1, Level2 = 2, Survival1 = 3, Survival2 = 4;
	/// <summary>
	/// Level turns off collisions between these two layers, so enemies never collide with the
	/// player or its shield, which both use PlayerLayer.
	/// </summary>
	public const int PlayerLayer = 13, EnemyLayer = 9;
	// Every object the current scene's build made (prefabs and inactive ones too), by name; the last of a name wins.
	public static readonly Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject>();

	/// <summary>
	/// Must run before any scene is loaded. The Survival scenes reuse Level with survival set, so
	/// one build method serves all four play scenes.
	/// </summary>
	public static void Register()
	{
		Host.AddScene("Menu", BuildMenu);
		Host.AddScene("Level1", () => Level(1, false));
		Host.AddScene("Level2", () => Level(2, false));
		Host.AddScene("Survival1", () => Level(1, true));
		Host.AddScene("Survival2", () => Level(2, true));
	}

	/// <summary>
	/// k is pixels per world unit, because orthographicSize is half the view's height in units. On
	/// a 1440 by 900 screen, size 5 gives k = 90, and the player at (0, -3.45) under a camera at
	/// (0, 0) maps to (720, 139.5), with y counted up from the bottom.
	/// </summary>
	public static Vector2 ScreenPoint(Vector3 world)
	{
		Camera cam = Camera.main;
		float k = Screen.height / (2 * cam.orthographicSize);
		Vector3 c = cam.transform.position;
		return new Vector2(Screen.width / 2f + (world.x - c.x) * k, Screen.height / 2f + (world.y - c.y) * k);
	}

	/// <summary>
	/// Every helper that makes an object comes through here. w and h go into the scale, a null
	/// parent puts x and y in world space, and the object is entered in Objects, replacing any
	/// earlier one of the same name.
	/// </summary>
	static GameObject Obj(string name, Transform parent, float x, float y, float w = 1, float h = 1, params Type[] components)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		go.transform.localScale = new Vector3(w, h, 1);
		foreach (Type t in components) go.AddComponent(t);
		Objects[name] = go;
		return go;
	}

	/// <summary>
	/// The BoxCollider is added first, then the tag and trigger flag are set, and only then are the
	/// extra components added. So each script component joins an object that already has its
	/// collider and tag.
	/// </summary>
	static GameObject Box(string name, Transform parent, float x, float y, float w, float h, string tag = "Untagged", bool trigger = false, params Type[] components)
	{
		GameObject go = Obj(name, parent, x, y, w, h, typeof(BoxCollider));
		go.tag = tag;
		go.GetComponent<Collider>().isTrigger = trigger;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>
	/// Builds an effect template at the origin with a MeshRenderer and the given scripts. The
	/// scene's scripts receive whatever Host.Prefab returns.
	/// </summary>
	static GameObject Fx(string name, params Type[] components)
	{
		GameObject go = Obj(name, null, 0, 0, 1, 1, typeof(MeshRenderer));
		foreach (Type t in components) go.AddComponent(t);
		return Host.Prefab(go);
	}

	/// <summary>
	/// GUI textures stay at the local origin and are placed by pixelInset in screen pixels, while z
	/// orders overlapping ones. Grey 0.5 is a GUITexture's untinted colour, so only alpha changes
	/// the look, and alpha 0 makes it invisible.
	/// </summary>
	static GUITexture Tex(string name, Transform parent, float x, float y, float w, float h, float alpha = 1, bool on = true, float z = 1)
	{
		var g = Obj(name, parent, 0, 0, 1, 1, typeof(GUITexture)).GetComponent<GUITexture>();
		g.transform.localPosition = new Vector3(0, 0, z);
		g.pixelInset = new Rect(x, y, w, h);
		g.color = new Color(0.5f, 0.5f, 0.5f, alpha);
		g.enabled = on;
		return g;
	}

	/// <summary>
	/// Every button is a 150 by 90 texture at z 2, drawn above textures at z 0 and 1, with the
	/// script T on the same object.
	/// </summary>
	static T Button<T>(string name, Transform parent, float x, float y) where T : Component
	{
		return Tex(name, parent, x, y, 150, 90, 1, true, 2).gameObject.AddComponent<T>();
	}

	/// <summary>
	/// Labels are placed by pixelOffset, as Tex places by pixelInset, and are drawn at z 2.
	/// </summary>
	static GUIText Label(string name, Transform parent, float x, float y, string text = "", bool on = true)
	{
		var t = Obj(name, parent, 0, 0, 1, 1, typeof(GUIText)).GetComponent<GUIText>();
		t.transform.localPosition = new Vector3(0, 0, 2);
		t.pixelOffset = new Vector2(x, y);
		t.text = text;
		t.fontSize = 30;
		t.enabled = on;
		return t;
	}

	/// <summary>
	/// Only direct children are deactivated. Their own children stay active but are not shown while
	/// a parent is inactive, and Objects still holds them all.
	/// </summary>
	static void HideChildren(Transform t)
	{
		for (int i = 0; i < t.childCount; i++) t.GetChild(i).gameObject.SetActive(false);
	}

	/// <summary>
	/// By reflection, puts the object's tk2dAnimatedSprite into the public field animSprite on
	/// owner's type. If that type has no such public field, GetField gives null and SetValue
	/// throws.
	/// </summary>
	static void Sprite(Component owner)
	{
		owner.GetType().GetField("animSprite").SetValue(owner, owner.GetComponent<tk2dAnimatedSprite>());
	}

	/// <summary>
	/// Enemies are built at the origin without a parent, on EnemyLayer, with a Rigidbody for the
	/// generators' push. The tag defaults to Enemy, while EnemyGravity passes its own; these are
	/// the two tags the player's trigger pushers are given.
	/// </summary>
	static GameObject Enemy<T>(string name, float size, string tag = "Enemy") where T : Component
	{
		GameObject e = Box(name, null, 0, 0, size, size, tag, false, typeof(Rigidbody), typeof(MeshRenderer), typeof(tk2dAnimatedSprite), typeof(T));
		e.layer = EnemyLayer;
		Sprite(e.GetComponent<T>());
		return Host.Prefab(e);
	}

	/// <summary>
	/// Spawners sit at y 6.5, above the balloons at 4.2, and drop enemies up to one unit either
	/// side with a downward push of 150. Number is how many a non-survival generator still has to
	/// make. The survival ones get 0 and spawn by tag or after GenerateEnable.
	/// </summary>
	static GameObject Gen(string name, float x, GameObject[] enemys, int number, float wait, string tag = "Untagged")
	{
		GameObject go = Obj(name, null, x, 6.5f);
		go.tag = tag;
		var g = go.AddComponent<Generator>();
		g.Enemys = enemys;
		g.Number = number;
		g.Wait = wait;
		g.MinX = -1;
		g.MaxX = 1;
		g.Push = 150;
		return go;
	}

	/// <summary>
	/// Objects is cleared first, so it holds only the current scene's build. Startup, with
	/// GameDataManager and its child AdManager, is made only when GameObject.Find finds none. A
	/// Startup kept from an earlier scene is reused and is then not in Objects.
	/// </summary>
	static void Begin()
	{
		Objects.Clear();
		if (GameObject.Find("Startup") == null)
			Obj("AdManager", Obj("Startup", null, 0, 0, 1, 1, typeof(GameDataManager)).transform, 0, 0, 1, 1, typeof(AdManager));
		GameObject cam = Obj("Main Camera", null, 0, 0, 1, 1, typeof(Camera), typeof(AudioSource), typeof(GUILayer), typeof(Animation));
		// Camera.main looks the camera up by this tag. Size 5 shows 10 units of height, y from -5
		// to 5.
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		var c = cam.GetComponent<Camera>();
		c.orthographic = true;
		c.orthographicSize = 5;
	}

	static void BuildMenu()
	{
		Begin();
		Obj("MenuControler", null, 0, 0, 1, 1, typeof(MainMenuControler));
		var state = Obj("State", null, -6, 3).AddComponent<State>();
		var meshes = new TextMesh[5];
		string[] names = { "Stars", "Boronz", "Silver", "Gold", "Platin" };
		// The five counters hang under State one unit apart: Stars at its top, then each next one
		// lower by i.
		for (int i = 0; i < 5; i++) meshes[i] = Obj(names[i], state.transform, 0, -i, 1, 1, typeof(TextMesh)).GetComponent<TextMesh>();
		state.Stars = meshes[0]; state.Boronz = meshes[1]; state.Silver = meshes[2]; state.Gold = meshes[3]; state.Platin = meshes[4];
		// i = 0 builds the sound button and i = 1 the music one, each with a child renderer for
		// its off look.
		for (int i = 0; i < 2; i++)
		{
			string kind = i == 0 ? "Sound" : "Music";
			var v = Box(kind + "BTN", null, 4 + 2 * i, -4, 1, 1).AddComponent<VoiceManeger>();
			v.Voice = i == 0;
			v.Music = i == 1;
			v.OffBTN = Obj(kind + "Off", v.transform, 0, 0, 1, 1, typeof(MeshRenderer)).GetComponent<Renderer>();
		}
		var help = Obj("Help", null, 0, 0).AddComponent<MMHelp>();
		help.HelpPictures = new GameObject[3];
		// Stores each picture and activates only the first.
		for (int i = 0; i < 3; i++) (help.HelpPictures[i] = Obj("Help" + i, help.transform, 0, 0, 4, 3, typeof(MeshRenderer))).SetActive(i == 0);
		// Posation keeps the camera's z of -10 and lies 20 units to the right.
		Box("SurvivalBTN", null, 5, 1, 2, 1).AddComponent<SurvivalBTN>().Posation = new Vector3(20, 0, -10);
		Box("LikeUs", null, -5, -4, 1, 1, "Untagged", false, typeof(MeshRenderer)).AddComponent<LikeUs>().ItemID = "LikeUs";
		Box("InviteFriends", null, -3, -4, 1, 1, "Untagged", false, typeof(InviteFriends));
	}

	// A campaign level (LevelNumber = number) or the survival level; they differ only where the scripts differ.
	static void Level(int number, bool survival)
	{
		Begin();
		// IgnoreLayerCollision is a global physics setting, not part of the scene, so it holds
		// through later loads too.
		Physics.IgnoreLayerCollision(PlayerLayer, EnemyLayer, true);
		// Box places everything at z 0, so the background is then pushed back to z 5.
		Box("Background", null, 0, 0, 40, 20).transform.position = new Vector3(0, 0, 5);
		Box("Ground", null, 0, -4.5f, 30, 1);
		Box("Flower", null, 0, -4.6f, 30, 0.6f, "Flower", false, typeof(MeshRenderer));
		// A trigger tagged DamAreaE above the view, which camera size 5 shows only up to y 5.
		Box("Sky", null, 0, 9.5f, 30, 2, "DamAreaE", true);
		// Walls at x -9.5 and 9.5 close the sides of the play area.
		for (int i = 0; i < 2; i++) Box("DamWall" + i, null, i == 0 ? -9.5f : 9.5f, 0, 1, 20, "DamWall");
		// Five balloons 3 units wide at x -6, -3, 0, 3 and 6 sit edge to edge from -7.5 to 7.5.
		for (int i = 0; i < 5; i++) Box("Baloon" + i, null, 3 * i - 6, 4.2f, 3, 1.5f, "baloon", false, typeof(MeshRenderer));

		GameObject player = Obj("Player", null, 0, -3.45f, 1, 1, typeof(CharacterController), typeof(AudioSource));
		player.tag = "Player";
		player.layer = PlayerLayer;
		var p = player.AddComponent<Player>();
		// A column 5 high, centred 3 above the player, with one Pusher_Tag per enemy tag, each
		// pushing up by 7. Its collider starts off.
		GameObject trigger = Box("Trigger", player.transform, 0, 3, 2.5f, 5, "Trigger", true);
		foreach (string tag in new[] { "Enemy", "EnemyGravity" })
		{
			var push = trigger.AddComponent<Pusher_Tag>();
			push.Tag = tag;
			push.PushForce = new Vector3(0, 7, 0);
		}
		trigger.GetComponent<Collider>().enabled = false;
		p.Trigger = trigger.transform;
		GameObject mus = Obj("MUSMUS", player.transform, 0, 0, 1, 1, typeof(MeshRenderer), typeof(AudioSource), typeof(tk2dAnimatedSprite), typeof(Musmus));
		Sprite(mus.GetComponent<Musmus>());
		p.MUSMUS = mus.transform;
		GameObject wind = Obj("WindEffect", player.transform, 0, 2, 1, 1, typeof(ParticleEmitter), typeof(ParticleAnimator));
		p.WindEffect = wind.GetComponent<ParticleEmitter>();
		// Another DamAllEnemy trigger, centred 3.8 above the player, whose collider also starts
		// off.
		p.TurboFireTrigger = Box("TurboFireTrigger", player.transform, 0, 3.8f, 2, 5, "DamAllEnemy", true).transform;
		p.TurboFireTrigger.GetComponent<Collider>().enabled = false;
		p.MusMusDie = Fx("MusMusDie");
		p.TurboFireFx = Fx("TurboFireFx");
		p.TornadoFx = Fx("TornadoFx");
		// It is on PlayerLayer, so enemies pass through it as they do the player. Its renderer and
		// collider start off.
		GameObject shield = Box("Sheild_Effect", player.transform, 0, 0, 2, 2, "Untagged", true, typeof(MeshRenderer));
		shield.layer = PlayerLayer;
		shield.GetComponent<Renderer>().enabled = false;
		shield.GetComponent<Collider>().enabled = false;
		GameObject magnet = Obj("MagnetEffect", player.transform, 0, 0, 2, 2, typeof(MeshRenderer));
		magnet.GetComponent<Renderer>().enabled = false;
		magnet.AddComponent<Rotater>().Z_Rotate = 90;

		// Hidden, with its collider off, until Friend.Come shows it.
		GameObject friend = Box("Friend", null, 0, 2.5f, 3, 1, "DamAllEnemy", true, typeof(MeshRenderer), typeof(Friend));
		friend.GetComponent<Renderer>().enabled = false;
		friend.GetComponent<Collider>().enabled = false;
		Obj("NewRecordFX", null, 0, 0, 1, 1, typeof(ParticleEmitter), typeof(NewRecordFX));
		var sound = Obj("SoundPlayer", null, 0, 0, 1, 1, typeof(AudioSource)).AddComponent<SoundPlayer>();
		sound.GrundedFX = Fx("GrundedFX");
		sound.GrundedFXBig = Fx("GrundedFXBig");
		Box("Hendone", null, 6.5f, -3.4f, 0.8f, 0.8f, "Hendone", true, typeof(MeshRenderer), typeof(TriggerTuch));
		// MinX -9 and MaxX -7.5 bound the piston. Its two thin triggers sit 1.1 units right of its
		// centre (0.55 times the scale of 2): one tagged Piston, one DamAreaE.
		var piston = Box("PistonLandScape", null, -9, -3.4f, 2, 1, "Untagged", false, typeof(MeshRenderer), typeof(AudioSource)).AddComponent<Piston_LandEscap_R>();
		piston.MinX = -9;
		piston.MaxX = -7.5f;
		piston.Trigger = Box("PistonTrigger", piston.transform, 0.55f, 0, 0.1f, 1, "Piston", true).transform;
		piston.EnemyTrigger = Box("PistonEnemyTrigger", piston.transform, 0.55f, 0, 0.1f, 1, "DamAreaE", true).transform;
		piston.SmokePlace = Obj("SmokePlace", piston.transform, 0.5f, 0.5f).transform;
		piston.Smoke = Fx("Smoke");

		GameObject e1 = Enemy<Enemy1>("Enemy1", 0.8f);
		// Campaign level 1 spawns only Enemy1. Every other level, and survival, picks from Enemy1,
		// EnemyGel and EnemyGravity.
		GameObject[] kinds = number == 1 && !survival ? new[] { e1 } : new[] { e1, Enemy<EnemyGel>("EnemyGel", 0.8f), Enemy<EnemyGravity>("EnemyGravity", 0.9f, "EnemyGravity") };
		GameObject coin = Box("Coin", null, 0, 0, 0.6f, 0.6f, "Untagged", true, typeof(Rigidbody), typeof(MeshRenderer), typeof(Coin));

		// Star scores grow with the level: level 1 needs 300 and 500, level 2 needs 600 and 1000.
		var gc = Obj("GameControler", null, 0, 0, 1, 1, typeof(AudioSource)).AddComponent<GameControler>();
		gc.LevelNumber = number;
		gc.SurvivalMode = survival;
		gc.Star2_Score = 300 * number;
		gc.Star3_Score = 500 * number;
		gc.Score100 = Fx("Score100");
		gc.Score500 = Fx("Score500");
		gc.Score500_Negativ = Fx("Score500_Negativ");
		gc.Score1000_Negativ = Fx("Score1000_Negativ");
		gc.Score5000_Negativ = Fx("Score5000_Negativ");
		gc.ImpactEffect = Fx("ImpactEffect");
		gc.Coin = Host.Prefab(coin).transform;

		// UnderHeart at z 0 sits behind four hearts at x 20, 85, 150 and 215 that share one
		// texture. Heart_Off is a separate texture handed to GameControler.
		Tex("UnderHeart", null, 10, 805, 290, 85, 1, true, 0);
		gc.Heart_Off = new Texture2D(60, 60);
		var heartOn = new Texture2D(60, 60);
		for (int i = 0; i < 4; i++) Tex("Heart" + i, null, 20 + 65 * i, 815, 60, 60).texture = heartOn;
		Label("ScoreText", null, 560, 880, "Score");
		Label("Score", null, 680, 880, "0");
		Label("BestScoreText", null, 860, 880, "Best");
		Label("BestScore", null, 960, 880);
		// The three bonus buttons share one spot and start at alpha 0, so they are invisible.
		Tex("TornadoBTN", null, 1300, 560, 110, 110, 0).gameObject.AddComponent<BonusTornadoBTN>();
		var fan = Tex("FanBTN", null, 1300, 560, 110, 110, 0).gameObject.AddComponent<BonusFanBTN>();
		fan.Fan_Fx = Fx("Fan_Fx");
		// Mask 1 selects only layer 0, Default.
		fan.myLayerMask = 1;
		Tex("TimeBTN", null, 1300, 560, 110, 110, 0).gameObject.AddComponent<BonusTimeBTN>();
		Tex("FriendBTN", null, 1300, 100, 110, 110, 0, false);
		foreach (string b in new[] { "TornadoBTN_Num", "FanBTN_Num", "TimeBTN_Num" }) Label(b, null, 1390, 560, "", false);

		// FB_Load starts disabled and its buttons' textures start off. Five board rows run down in
		// 70-pixel steps, and HideChildren deactivates all of it, so callers reach these objects
		// through Objects.
		var fb = Obj("Facebook", null, 0, 0);
		var load = Obj("Loading", null, 0, 0).AddComponent<FB_Load>();
		load.enabled = false;
		load.LoginBTN = Button<FB_Login>("LoginBTN", fb.transform, 1100, 700).gameObject;
		load.ShareBTN = Button<FB_Share>("ShareBTN", fb.transform, 1100, 600).gameObject;
		load.SendBTN = Button<FB_Send>("SendBTN", fb.transform, 1100, 500).gameObject;
		var invite = Button<FB_Invite>("InviteFreinds", fb.transform, 1100, 400).gameObject;
		foreach (GameObject b in new[] { load.LoginBTN, load.ShareBTN, load.SendBTN, invite }) b.GetComponent<GUITexture>().enabled = false;
		load.playersNames = new GUIText[5];
		load.playersScore = new GUIText[5];
		load.playersPic = new GUITexture[5];
		for (int i = 0; i < 5; i++)
		{
			load.playersPic[i] = Tex("Pic" + i, fb.transform, 1000, 750 - 70 * i, 60, 60, 1, false);
			load.playersNames[i] = Label("Name" + i, fb.transform, 1070, 790 - 70 * i, "", false);
			load.playersScore[i] = Label("PScore" + i, fb.transform, 1250, 790 - 70 * i, "", false);
		}
		HideChildren(fb.transform);

		Transform shop = Obj("Shop", null, 0, 0).transform;
		var manager = Obj("ShopManager", null, 0, 0).AddComponent<GoToShopManager>();
		// Survival gets one result panel. A campaign level gets a win panel here and a separate
		// lose panel below.
		Transform result = Obj(survival ? "GUI_Survaival" : "GUI_WIN", null, 0, 0).transform;
		GUITexture back = Tex(survival ? "SurvivalBack" : "WinBack", result, 0, 0, 0, 0, 1, true, 0);
		// GUITexture positions are in viewport units, so (0.5, 0.5) is the screen centre.
		back.transform.localPosition = new Vector3(0.5f, 0.5f, 0);
		back.gameObject.AddComponent<GUI_Fullscreen>();
		GUIText[] texts = { Label("FinalScore", result, 620, 520), Label("FinalHighScore", result, 620, 470), Label("CoinNum", result, 620, 420) };
		gc.FinalStars = new GameObject[3];
		// The three stars sit at x 500, 650 and 800.
		for (int i = 0; i < 3; i++) gc.FinalStars[i] = Tex("Star" + i, result, 500 + 150 * i, 600, 130, 130).gameObject;
		gc.NewRecord = Tex("NewRecord", result, 520, 330, 400, 100).gameObject;
		gc.PlatinMedal = Tex("PlatinFinal", result, 650, 600, 130, 130, 1, false).gameObject;
		Button<GoTO_MainMenu>("IGM_MainMenu", result, 480, 150);
		Button<GoTo_Again>("IGM_Again", result, 650, 150);
		Button<GoTo_NextLevel>("IGM_NextLevel", result, 820, 150);
		// In survival, panel stays the result panel, so the bank button goes there and LoseBack is
		// never set. In a campaign level, panel becomes GUI_Lose.
		Transform panel = result;
		if (survival)
			gc.GUI_Survaival = result.gameObject;
		else
		{
			gc.GUI_WIN = result.gameObject;
			gc.GUI_Lose = (panel = Obj("GUI_Lose", null, 0, 0).transform).gameObject;
			(manager.LoseBack = Tex("LoseBack", panel, 300, 150, 840, 600, 1, true, 0)).gameObject.AddComponent<GUIScale>();
			Label("CoinNumL", panel, 620, 500);
			Button<GoTO_MainMenu>("IGM_MainMenu", panel, 480, 150);
			Button<GoTo_Again>("IGM_Again", panel, 650, 150);
			// The lose panel has Skip where the win panel has NextLevel.
			var skip = Button<GoTo_Scape>("IGM_Skip", panel, 820, 150);
			skip.ShopManager = manager.gameObject;
			skip.ShopObject = shop.gameObject;
		}
		manager.CoinNumber = Label("ShopCoins", shop, 650, 800);
		manager.NoCoin = Tex("NoCoin", shop, 0, 0, 400, 120, 1, false, 3).gameObject;
		var pos = manager.NoCoin.AddComponent<GUI_Pos>();
		pos.Reight_X = 200;
		pos.Reight_Y = -270;
		manager.SurvivalMode = survival;
		manager.SurvivalBack = new[] { back };
		manager.SurvivalBackText = texts;
		var bank = Button<IGMBank>("IGM_Bank", panel, 990, 280);
		bank.ShopObject = shop.gameObject;
		bank.NoCoin = manager.NoCoin;
		bank.SurvivalMode = survival;
		bank.LoseBack = manager.LoseBack;
		bank.SurvivalBack = manager.SurvivalBack;
		bank.SurvivalBackText = texts;
		// One buy button per item, at x 400, 650 and 900, each with its own limit label.
		string[] items = { "TimeShop", "FanShop", "TornadoShop" };
		for (int i = 0; i < 3; i++)
		{
			var buy = Button<BuyPower>("Buy" + items[i], shop, 400 + 250 * i, 620);
			buy.ItemID = items[i];
			buy.ShopManager = manager.gameObject;
			buy.ShopObject = shop.gameObject;
			buy.CoinNumber = manager.CoinNumber;
			buy.LimitNumberText = Label(items[i] + "Limit", shop, 420 + 250 * i, 600);
		}
		for (int i = 1; i <= 4; i++)
		{
			var pack = Button<GOTo_Shop>("Pack" + i, shop, 150 + 250 * i, 420);
			pack.ShopType = i;
			pack.ShopManager = manager.gameObject;
		}
		// The shop's children, the result panel and the lose panel all start inactive. In
		// survival, result and panel are the same object.
		HideChildren(shop);
		result.gameObject.SetActive(false);
		panel.gameObject.SetActive(false);

		// Hidden until the pause button shows it.
		var menu = Obj("InGameMenu", null, 0, 0);
		Button<GoTO_Resume>("IGM_Resume", menu.transform, 650, 500).InGameMenu = menu;
		var voice = Button<Voice_Btn>("IGM_Sound", menu.transform, 650, 380);
		voice.Textur_OFF = new Texture2D(150, 90);
		voice.GetComponent<GUITexture>().texture = new Texture2D(150, 90);
		Button<GoTO_MainMenu>("IGM_Quit", menu.transform, 650, 260);
		menu.SetActive(false);
		Button<GoTO_Pause>("PauseBTN", null, 1280, 790).InGameMenu = menu;

		// A campaign level gets one generator per level number, one unit apart around x 0 (level
		// 2: -0.5 and 0.5). Each makes 8 enemies at 1.5-second steps, and then the build returns.
		if (!survival)
		{
			for (int i = 0; i < number; i++) Gen("Generator" + (i + 1), i - 0.5f * (number - 1), kinds, 8, 1.5f);
			return;
		}
		// The survival controller shares GameControler's object.
		var sc = gc.gameObject.AddComponent<SurvivalControler>();
		Label("TimeText", null, 1100, 880, "Time");
		Label("Time", null, 1200, 880, "0");
		string[] medals = { "BronzeMedal", "SilverMedal", "GoldMedal", "2GoldMedal", "3GoldMedal", "PlatinMedal" };
		// All six medals share one hidden spot, and Program polls which one turns on.
		foreach (string m in medals) Tex(m, null, 619, 350, 200, 200, 1, false);
		string[] small = { "SmallBronz", "SmallSilver", "SmallGold", "SmallPlatin" };
		sc.SmallMedal = new GUITexture[4];
		for (int i = 0; i < 4; i++) sc.SmallMedal[i] = Tex(small[i], null, 20 + 50 * i, 740, 45, 45, 1, false);
		// Starts hidden, off screen to the left.
		Tex("NextLevel", null, -500, 450, 300, 100, 1, false);
		sc.GeneratorPosation_H = Obj("PosHeart", null, -0.5f, 5.5f).transform;
		sc.GeneratorPosation_M = Obj("PosMagnet", null, 0.5f, 5.5f).transform;
		sc.GeneratorPosation_S = Obj("PosShield", null, 0, 5.5f).transform;
		sc.GeneratorPosation_B = Obj("PosBomb", null, 0, 5.5f).transform;
		sc.BonusGravity = new Vector2(0, -1);
		sc.BonusWait = 2;
		sc.BonusRange = 0.5f;
		// Pairs of prefab name and the Message that pickup sends to GameControler.
		string[] bonuses = { "BonusHeart", "ExtraHeart", "BonusSucker", "BonusSuckerSet", "BonusShield", "BonusShieldSet" };
		var made = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			made[i] = Box(bonuses[2 * i], null, 0, 0, 0.8f, 0.8f, "Untagged", true, typeof(Rigidbody), typeof(MeshRenderer), typeof(Bonus));
			made[i].GetComponent<Bonus>().Message = bonuses[2 * i + 1];
			Host.Prefab(made[i]);
		}
		sc.BonusHeart = made[0];
		sc.BonusSucker = made[1];
		sc.BonusShield = made[2];
		var bombs = new GameObject[6];
		// Bomb i = 0 carries no message. i = 1 to 5 carry StartFaz3 to StartFaz7 (i = 1 gives
		// "StartFaz" + 3), and all have a 3-second fuse.
		for (int i = 0; i < 6; i++)
		{
			string faz = i == 0 ? "" : "StartFaz" + (i + 2);
			var bomb = (bombs[i] = Fx(i == 0 ? "EnemyBomb" : "EnemyBomb_" + faz, typeof(EnemyBomb))).GetComponent<EnemyBomb>();
			bomb.Fuse = 3;
			bomb.FazMessage = faz;
		}
		sc.EnemyBomb = bombs[0];
		sc.EnemyBomb_StartFaz3 = bombs[1];
		sc.EnemyBomb_StartFaz4 = bombs[2];
		sc.EnemyBomb_StartFaz5 = bombs[3];
		sc.EnemyBomb_StartFaz6 = bombs[4];
		sc.EnemyBomb_StartFaz7 = bombs[5];
		GameObject[] big = { Enemy<Enemy1>("EnemyBig", 1.3f) };
		// With Number 0, this generator, the big timer and EnemyBigGenerator make nothing until
		// GenerateEnable adds to Number.
		Gen("GeneraterTimer", 0, kinds, 0, 0.5f);
		Gen("GeneraterBigTimer", 0, big, 0, 8);
		// Tagged Generator_S, these two ignore Number and spawn every 3 seconds while
		// GameControler.Enemys is below SurvivalControler.MaxNumberGenrate.
		for (int i = 0; i < 2; i++) Gen("Generator_S" + (i + 1), i - 0.5f, kinds, 0, 3, "Generator_S");
		sc.EnemyBigGenerator = Gen("EnemyBigGenerator", 0, big, 0, 1);
	}
}
