/*
 * After Fuse seconds, sends Medals to GameControler, then FazMessage when it is not empty, and
 * destroys itself.
 */
using UnityEngine;
using System.Collections;

public class EnemyBomb : MonoBehaviour {
	
	public float Fuse = 5;
	public string FazMessage = "";
	
	IEnumerator Start () {
		yield return new WaitForSeconds(Fuse);
		GameObject Game_Controler = GameObject.Find("GameControler");
		Game_Controler.SendMessage("Medals");
		if(FazMessage != "")
			Game_Controler.SendMessage(FazMessage);
		Destroy(gameObject);
	}
}
