/*
 * A click does nothing once the user is logged in, online and the board data has loaded. Otherwise
 * it starts a Facebook login if there is none, then shrinks the button for ten frames.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FB_Login : MonoBehaviour
{
		private float button_scale_X;												// BTN Pic Scale X
		private float button_scale_Y;												// BTN Pic Scale Y 
		
	/// <summary>
	/// Saves the inspector scale so the button can be restored after the shrink.
	/// </summary>
	public void Start(){
		// Save InspectorScale
		button_scale_X = transform.localScale.x;
		button_scale_Y = transform.localScale.y;
	}
 
 	public IEnumerator OnMouseUp(){
 	GameDataManager GameDataManagerComponent = GameObject.Find("Startup").GetComponent("GameDataManager") as GameDataManager;
 	if(FB.IsLoggedIn && GameDataManagerComponent.IsOnline && GameDataManager.boardPlayersData != null) yield break;
		
		if(!FB.IsLoggedIn) GameDataManagerComponent.FaceBookLogin();
		
		transform.localScale =  new Vector3(0.02f, 0.04f, transform.localScale.z);
	
		// wait for a really short amount of time
		int i = 0;
		
		while (i < 10) {
			i++;
			yield return null;
		}
		
		transform.localScale =  new Vector3(button_scale_X, button_scale_Y, transform.localScale.z);
	}
}
