/*
 * Rescales a GUITexture's pixel inset once at Start, from a 1438x900 reference layout to the
 * current screen size.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
[Serializable]
public class GUIScale : MonoBehaviour
{
    private float Screen_width;
    private float Screen_height;
    private float x;
    private float y;
    public GUIScale() 
    {
        this.Screen_width = 1438f;
        this.Screen_height = 900f;
    }
    
    public virtual void Start()
    {
        // The factors are per axis. On a 2876x1800 screen both are 2, so an inset of
        // (100,50,200,80) becomes (200,100,400,160).
        this.x = Screen.width / this.Screen_width;
        this.y = Screen.height / this.Screen_height;
        Rect inset = this.GetComponent<GUITexture>().pixelInset;
        inset.x *= this.x;
        inset.y *= this.y;
        inset.width *= this.x;
        inset.height *= this.y;
        this.GetComponent<GUITexture>().pixelInset = inset;
    }
    
    public virtual void Main()
    {
    }
}
