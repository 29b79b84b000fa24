/*
 * Retry button. It restores time, sets the menu state to World1 and waits 0.2 seconds. It then
 * asks the AdManager object to show an interstitial ad, clears the pause flags and reloads the
 * current scene by build index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
[Serializable]
public class GoTo_Again : MonoBehaviour
{
    private float button_scale_X;
    private float button_scale_Y;
    private GameObject AdManager;
    private int Num;
    
    public virtual void Start()
    {
        this.button_scale_X = this.transform.localScale.x;
        this.button_scale_Y = this.transform.localScale.y;
        // AdManager is found by name once at Start, and the click sends its message to that
        // object.
        this.AdManager = GameObject.Find("AdManager");
    }
    
    public virtual IEnumerator OnMouseUp()
    {
        this.transform.localScale = new Vector3(0.02f, 0.04f, this.transform.localScale.z);
        // Time scale is set before the wait because WaitForSeconds runs on scaled time and would
        // not end at a scale of zero.
        Time.timeScale = 1f;
        MainMenuControler.State = "World1";
        yield return new WaitForSeconds(0.2f);
        AdManager.SendMessage("ShowInterstitialAD");
        this.transform.localScale = new Vector3(this.button_scale_X, this.button_scale_Y, this.transform.localScale.z);
        GameControler.InMenu = false;
        AudioListener.pause = false;
        Application.LoadLevel(Application.loadedLevel);
    }
    
    public virtual void Main()
    {
    }
}
