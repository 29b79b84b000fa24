/*
 * FB_Load passes in a mode, level and score through initData. A click shrinks the button, sends an
 * invite with those values only when logged in, online and the board data has loaded, then
 * restores the saved scale after ten frames.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FB_Send : MonoBehaviour
{
	private float button_scale_X;												// BTN Pic Scale X
	private float button_scale_Y;												// BTN Pic Scale Y 

	string Mode;
	int Level;
	int Score;

	public void Start(){
		// Save InspectorScale
		button_scale_X = transform.localScale.x;
		button_scale_Y = transform.localScale.y;
	}
	
	/// <summary>
	/// Called from FB_Load before the button is enabled, so a click always has values to send.
	/// </summary>
	public void initData(string mode, int level, int score)
	{
		Mode = mode;
		Level = level;
		Score = score;
	} 
	
	public IEnumerator OnMouseUp(){
		transform.localScale =  new Vector3(0.02f, 0.04f, transform.localScale.z);


        GameDataManager GameDataManagerComponent = GameObject.Find("Startup").GetComponent("GameDataManager") as GameDataManager;
        if (FB.IsLoggedIn && GameDataManagerComponent.IsOnline && GameDataManager.boardPlayersData != null)
	    { 
    		GameDataManagerComponent.FaceBookInvite(Mode, Level, Score);
		} 
		  // wait for a really short amount of time
		int i = 0;
		// Waits ten frames, not a fixed time, so how long the button stays small depends on the
		// frame rate.
		while (i < 10) {
			i++;
			yield return null;
		}
		
		transform.localScale =  new Vector3(button_scale_X, button_scale_Y, transform.localScale.z);
	}
}
