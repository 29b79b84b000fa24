using UnityEngine;

// The tests' start (engine, Facebook, score server, store requests, the example's scenes) and their pointer helpers.
static class Game
{
	public static void Reset()
	{
		Host.Reset();
		FB.Reset();
		Bradelin.MRServer.Reset();
		Soomla.Store.StoreInventory.PurchaseRequests.Clear();
		Scenes.Register();
	}

	// The menu loaded and one frame run, as the game starts; its GameDataManager.
	public static GameDataManager Boot()
	{
		Reset();
		Application.LoadLevel("Menu");
		Host.Frame();
		return GameObject.Find("Startup").GetComponent<GameDataManager>();
	}

	// Booted, then the level loaded and its first frame run.
	public static GameDataManager Level(int level)
	{
		GameDataManager data = Boot();
		Application.LoadLevel(level);
		Host.Frame();
		return data;
	}

	// The current build's GUITexture / GUIText of that name, hidden ones too.
	public static GUITexture Tex(string name) { return Scenes.Objects[name].GetComponent<GUITexture>(); }
	public static GUIText Text(string name) { return Scenes.Objects[name].GetComponent<GUIText>(); }

	// The pointer pressed at a screen point for a frame, then released for a frame.
	public static void TapAt(Vector2 screenPoint)
	{
		Host.MouseDown(screenPoint);
		Host.Frame();
		Host.MouseUp(screenPoint);
		Host.Frame();
	}

	// A tap on the screen point of a scene object's position.
	public static void TapObject(string name) { TapAt(Scenes.ScreenPoint(GameObject.Find(name).transform.position)); }

	// A tap (or a touch, begun for a frame, then lifted for a frame) on the middle of a GUITexture button.
	public static void TapButton(string name, bool touch = false)
	{
		Rect r = Tex(name).pixelInset;
		var middle = new Vector2(r.x + r.width / 2, r.y + r.height / 2);
		if (!touch)
		{
			TapAt(middle);
			return;
		}
		Host.Touch(new Touch(0, middle, TouchPhase.Began));
		Host.Frame();
		Host.Touch();
		Host.Frame();
	}

	// The player steps onto the Hendone for a frame and back to the ground's middle for a frame.
	public static void StepOnHendone()
	{
		Transform player = GameObject.Find("Player").transform;
		player.position = GameObject.Find("Hendone").transform.position;
		Host.Frame();
		player.position = new Vector3(0, -3.45f, 0);
		Host.Frame();
	}
}
