/*
 * Toggle button for either all sound (Voice) or music (Music), stored as 0 or 1 in PlayerPrefs;
 * the OffBTN renderer shows while muted, and the listener and the main camera's music source
 * follow the stored values at start and after each click.
 */
using System.Collections;
using UnityEngine;

public class VoiceManeger : MonoBehaviour {

public Renderer OffBTN;
public bool Voice;
public bool Music;
public bool OffBtnOn;

private Vector3 MyScale;

void Start(){
    

    MyScale = transform.localScale;
    
    // A missing key reads as 0, so on first run both sound settings default to on.
    if(PlayerPrefs.GetInt("Puffero_Volume") == 0){
     
    PlayerPrefs.SetInt("Puffero_Volume",1);
     
	PlayerPrefs.SetInt("Game_Volume",1);
	PlayerPrefs.SetInt("Game_MusicVolume",1);
	
	}
	
	
	if(Voice){
	if(PlayerPrefs.GetInt("Game_Volume") == 1){
	   OffBTN.enabled = false;
	   OffBtnOn = false;
	}else{
	   OffBTN.enabled = true;
	   OffBtnOn = true;
    }
    }
    
    if(Music){
	if(PlayerPrefs.GetInt("Game_MusicVolume") == 1){
	   OffBTN.enabled = false;
	   OffBtnOn = false;
	}else{
	   OffBTN.enabled = true;
	   OffBtnOn = true;
    }
    }
	
	// The stored 0 or 1 is used directly as the global listener volume, giving silence or full
	// volume.
	AudioListener.volume = PlayerPrefs.GetInt("Game_Volume");
	
	if(PlayerPrefs.GetInt("Game_MusicVolume") == 0){
	Camera.main.GetComponent<AudioSource>().volume = 0;
	}else{
	Camera.main.GetComponent<AudioSource>().volume = 0.3f;
	}
}

IEnumerator OnMouseDown(){
    
    // The button is enlarged for 0.2 seconds, then reset to the scale saved in Start.
    transform.localScale *= 1.1f;
	
	
	
	
	if(Voice){					
	if(OffBtnOn){
	PlayerPrefs.SetInt("Game_Volume",1);
	OffBTN.enabled = false;
	OffBtnOn = false;
	}else{
	PlayerPrefs.SetInt("Game_Volume",0);
	OffBTN.enabled = true;
	OffBtnOn = true;
	}
	}
	
	
	if(Music){
	
	if(OffBtnOn){
	PlayerPrefs.SetInt("Game_MusicVolume",1);
	OffBTN.enabled = false;
	OffBtnOn = false;
	}else{
	PlayerPrefs.SetInt("Game_MusicVolume",0);
	OffBTN.enabled = true;
	OffBtnOn = true;
	}
	}
	
	AudioListener.volume = PlayerPrefs.GetInt("Game_Volume");
	if(PlayerPrefs.GetInt("Game_MusicVolume") == 0){
	Camera.main.GetComponent<AudioSource>().volume = 0;
	}else{
	Camera.main.GetComponent<AudioSource>().volume = 0.3f;
	}
		
	
	yield return new WaitForSeconds (0.2f);
    transform.localScale = MyScale;
}
}
