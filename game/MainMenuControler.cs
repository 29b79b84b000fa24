/*
 * CameraMove slides the main camera to Posation in MoveFrames equal steps, one per frame, keeping
 * CameraInMove true until the last step. With 20 frames, step 10 puts it halfway.
 */
using UnityEngine;
using System.Collections;

public class MainMenuControler : MonoBehaviour {

public static string State;
public static bool CameraInMove;
public int MoveFrames = 20;

IEnumerator CameraMove(Vector3 Posation){
CameraInMove = true;
Vector3 From = Camera.main.transform.position;
for(int i = 1 ; i <= MoveFrames ; i++){
yield return null;
Camera.main.transform.position = From + (Posation - From) * ((float)i / MoveFrames);
}
CameraInMove = false;
}

}
