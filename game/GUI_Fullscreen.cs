using System;
using UnityEngine;
using GoogleMobileAds.Api;
[Serializable]
public class GUI_Fullscreen : MonoBehaviour
{
    public GUI_Fullscreen() 
    {
    }
    
    public virtual void Start()
    {
        // Centred inset covering the whole screen; 1280x720 gives (-640, -360, 1280, 720).
        this.GetComponent<GUITexture>().pixelInset = new UnityEngine.Rect(-UnityEngine.Screen.width / 2, -UnityEngine.Screen.height / 2, UnityEngine.Screen.width, UnityEngine.Screen.height);
    }
    
    public virtual void Main()
    {
    }
}
