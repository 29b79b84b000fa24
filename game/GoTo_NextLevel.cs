/*
 * Next-level button. It restores time, sets the menu state to World1, waits 0.2 seconds, requests
 * an interstitial from the AdManager object found at Start and clears the pause flags. It then
 * loads the scene after the current one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
[Serializable]
public class GoTo_NextLevel : MonoBehaviour
{
    private float button_scale_X;
    private float button_scale_Y;
    private GameObject AdManager;
    
    public virtual void Start()
    {
        this.button_scale_X = this.transform.localScale.x;
        this.button_scale_Y = this.transform.localScale.y;
        this.AdManager = GameObject.Find("AdManager");
    }
    
    public virtual IEnumerator OnMouseUp()
    {
        this.transform.localScale = new Vector3(0.02f, 0.04f, this.transform.localScale.z);
        Time.timeScale = 1f;
        MainMenuControler.State = "World1";
        yield return new WaitForSeconds(0.2f);
        AdManager.SendMessage("ShowInterstitialAD");
        this.transform.localScale = new Vector3(this.button_scale_X, this.button_scale_Y, this.transform.localScale.z);
        GameControler.InMenu = false;
        AudioListener.pause = false;
        // The next build index is loaded: from index 3 this loads index 4.
        Application.LoadLevel(Application.loadedLevel + 1);
    }
    
    public virtual void Main()
    {
    }
}
