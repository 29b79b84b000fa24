using UnityEngine;

// The tests' start: the first state (engine, Facebook, score server, store requests) and the example's scenes.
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
}
