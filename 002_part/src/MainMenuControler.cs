using UnityEngine;
using System.Collections;

public class MainMenuControler : MonoBehaviour {

public static string State;
public static bool CameraInMove;

}
