/*
 * Stretches the GUITexture over the whole screen, centred on its origin: at 1280x720 the inset is
 * (-640,-360,1280,720).
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
[Serializable]
public class GUI_Fullscreen : MonoBehaviour
{
    public virtual void Start()
    {
        this.GetComponent<GUITexture>().pixelInset = new Rect(-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height);
    }
    
    public virtual void Main()
    {
    }
}
