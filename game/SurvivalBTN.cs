/*
 * Unless the camera is moving, a click switches the menu to the survival page and sends the camera
 * to Posation.
 */
using UnityEngine;

public class SurvivalBTN : MonoBehaviour {

public Vector3 Posation;


private GameObject MenuControler;

void Start(){
MenuControler = GameObject.Find("MenuControler");
}

void OnMouseDown () {

if(MainMenuControler.CameraInMove){return;}

MainMenuControler.State = "SurvivalPage";
MenuControler.SendMessage("CameraMove",Posation);
}
}
