/*
 * Resume button for the in-game menu. It restores time and shows the pressed scale for 0.1
 * seconds, then hides InGameMenu, clears the in-menu flag and unpauses audio.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
[Serializable]
public class GoTO_Resume : MonoBehaviour
{
    public GameObject InGameMenu;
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
        // This must come before WaitForSeconds, which uses scaled time and would stall while the
        // game is paused at zero.
        Time.timeScale = 1f;
        yield return new WaitForSeconds(0.1f);
        this.transform.localScale = new Vector3(this.button_scale_X, this.button_scale_Y, this.transform.localScale.z);
        GameControler.InMenu = false;
        this.InGameMenu.SetActive(false);
        AudioListener.pause = false;
    }
    
    public virtual void Main()
    {
    }
}
