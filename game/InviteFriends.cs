/*
 * Button that, when clicked while the game isn't paused, briefly enlarges itself for 0.2 seconds,
 * then asks the GameDataManager found on the "Startup" object to handle a challenge.
 */
using System.Collections;
using UnityEngine;

public class InviteFriends : MonoBehaviour {

void Start(){
GameDataManagerComponent = GameObject.Find ("Startup").GetComponent("GameDataManager") as GameDataManager;
}

public GameDataManager GameDataManagerComponent;

IEnumerator OnMouseDown () {
if(Time.timeScale == 0){yield break;}
transform.localScale = transform.localScale + new Vector3(0.15f,0.15f,0);

yield return new WaitForSeconds (0.2f);
transform.localScale = transform.localScale - new Vector3(0.15f,0.15f,0);

GameDataManagerComponent.onChallengeClicked();
}
}
