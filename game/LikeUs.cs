/*
 * Button that opens URL and pays CoinNumber coins once per ItemID after a connectivity check
 * succeeds; the PlayerPrefs flag under ItemID records the payout and greys the button, also on
 * later starts.
 */
using System.Collections;
using UnityEngine;

public class LikeUs : MonoBehaviour {

public string URL = "https://games.example/like";
public int CoinNumber = 1000;
public string ItemID = "";
public GameDataManager GameDataManagerComponent;

void Start(){
GameDataManagerComponent = GameObject.Find ("Startup").GetComponent("GameDataManager") as GameDataManager;

if(PlayerPrefs.GetInt(ItemID) != 0){
OffBTN();
}
    
}

IEnumerator OnMouseDown () {
if(Time.timeScale == 0){yield break;}
transform.localScale = transform.localScale + new Vector3(0.15f,0.15f,0);

yield return new WaitForSeconds (0.2f);
transform.localScale = transform.localScale - new Vector3(0.15f,0.15f,0);


Application.OpenURL(URL);
// Once this item has been paid, the URL still opens but no further reward check runs.
if(PlayerPrefs.GetInt(ItemID) != 0){yield break;}
StartCoroutine( CheckConnection());
}

IEnumerator CheckConnection(){
if(PlayerPrefs.GetInt(ItemID) != 0){yield break;}
WWW www = new WWW("http://google.com");
yield return www;
// A failed request grants nothing and sets no flag, so a later click can try again.
if (www.error != null) {
print("No Connection");
} else {
         print("Connected");
         GameDataManagerComponent.Coins = GameDataManagerComponent.Coins + CoinNumber;
         PlayerPrefs.SetInt(ItemID,1);
         OffBTN();
     }
}

void OffBTN () {
GetComponent<Renderer>().material.color = new Vector4(0.5f,0.5f,0.5f,1);
}
}
