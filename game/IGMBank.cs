/*
 * Bank button on the lose screen that opens the shop panel. Outside survival mode it slides in at
 * Start: Move shifts the inset left at 500 scaled pixels per second, from x = 800 to x = 380 in a
 * 1438-wide reference layout. A click plays a ten-frame pressed animation and hides the lose or
 * survival backgrounds. It then activates every child of ShopObject and hides the NoCoin texture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
[Serializable]
public class IGMBank : MonoBehaviour
{
    public GameObject ShopObject;
    public GUITexture LoseBack;
    public GameObject NoCoin;
    public bool SurvivalMode;
    public GUITexture[] SurvivalBack;
    public GUIText[] SurvivalBackText;
    private float button_scale_X;
    private float button_scale_Y;
    private int width;
    private float x;
    private float Xpos;
    public IGMBank() 
    {
        this.width = 1438;
    }
    
    public virtual void Start()
    {
        // In survival mode Start returns before it positions the button, caches its scale or
        // starts the slide.
        if (SurvivalMode)
        {
            return ;
        }
        // The 1f factor forces float division. On a 719-pixel-wide screen x is 0.5, so the slide
        // starts at 400 and stops at 190.
        this.x = 1f * Screen.width / this.width;
        Rect inset = this.GetComponent<GUITexture>().pixelInset;
        inset.x = 800 * this.x;
        this.GetComponent<GUITexture>().pixelInset = inset;
        this.Xpos = this.GetComponent<GUITexture>().pixelInset.x;
        this.button_scale_X = this.transform.localScale.x;
        this.button_scale_Y = this.transform.localScale.y;
        StartCoroutine(Move());
    }
    
    public virtual IEnumerator Move()
    {
        // Real time is used so the slide still runs when the time scale is zero.
        float T = Time.realtimeSinceStartup;
        while (this.GetComponent<GUITexture>().pixelInset.x > 380 * this.x)
        {
            Rect inset = this.GetComponent<GUITexture>().pixelInset;
            // The position comes from the time elapsed since the cached start rather than from
            // per-frame steps. With x = 1 the 420-pixel trip takes 0.84 seconds.
            inset.x = Xpos - (Time.realtimeSinceStartup - T) * (500 * this.x);
            this.GetComponent<GUITexture>().pixelInset = inset;
            yield return null;
        }
        // The last frame can carry the inset past the stop, so it is set to exactly 380 scaled.
        Rect finalInset = this.GetComponent<GUITexture>().pixelInset;
        finalInset.x = 380 * this.x;
        this.GetComponent<GUITexture>().pixelInset = finalInset;
    }
    
    public virtual IEnumerator OnMouseUp()
    {
        this.transform.localScale = new Vector3(0.01f, 0.02f, this.transform.localScale.z);
        int i = 0;
        while (i < 10)
        {
            i++;
            yield return null;
        }
        this.transform.localScale = new Vector3(this.button_scale_X, this.button_scale_Y, this.transform.localScale.z);
        if (!SurvivalMode)
        {
            this.LoseBack.enabled = false;
        }
         else
        {
            for (int ii = 0; ii < this.SurvivalBack.Length; ii++)
            {
                this.SurvivalBack[ii].enabled = false;
            }
            for (int iii = 0; iii < this.SurvivalBackText.Length; iii++)
            {
                this.SurvivalBackText[iii].enabled = false;
            }
        }
        for (int j = 0; j < this.ShopObject.transform.childCount; j++)
        {
            this.ShopObject.transform.GetChild(j).gameObject.SetActive(true);
        }
        this.NoCoin.GetComponent<GUITexture>().enabled = false;
    }
    
    public virtual void Main()
    {
    }
}
