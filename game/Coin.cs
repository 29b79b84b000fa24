/*
 * While GameControler.BonusSucker is above zero, the coin flies toward the player at MagnetSpeed.
 * On touching the player, it adds one to GameControler.LevelCoin and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Coin : MonoBehaviour {
	
	public float MagnetSpeed = 6;
	
	private GameObject _Player;
	
	void Start () {
		_Player = GameObject.Find("Player");
	}
	
	void Update () {
		if(GameControler.BonusSucker > 0)
			GetComponent<Rigidbody>().velocity = (_Player.transform.position - transform.position).normalized * MagnetSpeed;
	}
	
	// The coin's collider is a trigger.
	void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "Player")
		{
			GameControler.LevelCoin++;
			Destroy(gameObject);
		}
	}
}
