/*
 * Sound toggle button. Start shows the on or off texture from the saved Game_Volume preference.
 * Each click flips AudioListener.volume between 0 and 1, swaps the texture and saves the new
 * value.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
[Serializable]
public class Voice_Btn : MonoBehaviour
{
    private float button_scale_X;
    private float button_scale_Y;
    public Texture2D Textur_OFF;
    private Texture2D Textur_ON;
    
    public virtual void Start()
    {
        this.button_scale_X = this.transform.localScale.x;
        this.button_scale_Y = this.transform.localScale.y;
        // The texture assigned in the editor is kept as the on image before it may be replaced.
        this.Textur_ON = this.GetComponent<GUITexture>().texture as Texture2D;
        if (PlayerPrefs.GetInt("Game_Volume") == 0)
        {
            this.GetComponent<GUITexture>().texture = this.Textur_OFF;
        }
         else
        {
            this.GetComponent<GUITexture>().texture = this.Textur_ON;
        }
    }
    
    public virtual void OnMouseUp()
    {
        // After the click the time scale ends at zero, leaving the game paused.
        Time.timeScale = 0.1f;
        if (AudioListener.volume == 0)
        {
            AudioListener.volume = 1f;
            this.GetComponent<GUITexture>().texture = this.Textur_ON;
        }
         else
        {
            AudioListener.volume = 0f;
            this.GetComponent<GUITexture>().texture = this.Textur_OFF;
        }
        // The cast stores 1 or 0, since the branch above sets only those two volumes.
        PlayerPrefs.SetInt("Game_Volume", (int)AudioListener.volume);
        Time.timeScale = 0f;
        GameControler.InMenu = false;
    }
    
    public virtual void Main()
    {
    }
}
