/*
 * Button that leaves a level for the Menu scene. It restores normal time and sets the menu state
 * to World1, then waits 0.2 seconds. After that it clears the in-menu flag, unpauses audio and
 * loads Menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
[Serializable]
public class GoTO_MainMenu : MonoBehaviour
{
    private float button_scale_X;
    private float button_scale_Y;
    
    public virtual void Start()
    {
        this.button_scale_X = this.transform.localScale.x;
        this.button_scale_Y = this.transform.localScale.y;
    }
    
    public virtual IEnumerator OnMouseUp()
    {
        this.transform.localScale = new Vector3(0.02f, 0.04f, this.transform.localScale.z);
        // Time scale is restored before the wait because WaitForSeconds counts scaled time and
        // would never finish at a scale of zero.
        Time.timeScale = 1f;
        MainMenuControler.State = "World1";
        yield return new WaitForSeconds(0.2f);
        this.transform.localScale = new Vector3(this.button_scale_X, this.button_scale_Y, this.transform.localScale.z);
        GameControler.InMenu = false;
        AudioListener.pause = false;
        Application.LoadLevel("Menu");
    }
    
    public virtual void Main()
    {
    }
}
