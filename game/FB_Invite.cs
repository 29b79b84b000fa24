using UnityEngine;
using System.Collections;

[System.Serializable]
public class FB_Invite : MonoBehaviour
{
	
	
  public GameDataManager GameDataManagerComponent;
  
  public void Start()
  {
  	// get the reference of the components
  	GameDataManagerComponent = GameObject.Find("Startup").GetComponent("GameDataManager") as GameDataManager;
  }
  
 	public IEnumerator OnMouseDown(){
		
    // Called before the scale pulse, so the click reaches the manager even if the object is
    // disabled during the 10 frames.
    GameDataManagerComponent.onChallengeClicked();
    
    // do some cool stuff
    transform.localScale = transform.localScale + new Vector3(0.03f,0.03f,0);
 	
    // wait for a really short amount of time
	int i = 0;
	// Holds the enlarged scale for 10 frames; the length depends on the frame-rate. The change is
	// relative, so overlapping clicks still return to the start size.
	while (i < 10)
    {
    	i++;
   		yield return null;
    }
    // put back the button in its original form
	transform.localScale = transform.localScale - new Vector3(0.03f,0.03f,0);
	}
}
