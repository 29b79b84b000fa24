/*
 * On every OnGUI call, places the GUITexture's inset at the screen centre minus Reight_X and
 * Reight_Y, keeping its current width and height.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
[Serializable]
public class GUI_Pos : MonoBehaviour
{
    public int Reight_X;
    public int Reight_Y;
    
    public virtual void OnGUI()
    {
        this.GetComponent<GUITexture>().pixelInset = new Rect(Screen.width / 2 - this.Reight_X, Screen.height / 2 - this.Reight_Y, this.GetComponent<GUITexture>().pixelInset.width, this.GetComponent<GUITexture>().pixelInset.height);
    }
    
    public virtual void Main()
    {
    }
}
