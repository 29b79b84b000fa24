/*
 * Purchase button for one real-money coin pack. A click sends BuyDollar with ShopType to
 * ShopManager, then holds a pressed scale for ten frames.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
[Serializable]
public class GOTo_Shop : MonoBehaviour
{
    public int ShopType;
    public GameObject ShopManager;
    private float button_scale_X;
    private float button_scale_Y;
    public GOTo_Shop() 
    {
        // Defaults to pack 1. BuyDollar matches only the values 1 to 4.
        this.ShopType = 1;
    }
    
    public virtual void Start()
    {
        this.button_scale_X = this.transform.localScale.x;
        this.button_scale_Y = this.transform.localScale.y;
    }
    
    public virtual IEnumerator OnMouseUp()
    {
        this.transform.localScale = new Vector3(0.02f, 0.04f, this.transform.localScale.z);
        int i = 0;
        // The message goes out before the pressed animation, so the store flow starts on the frame
        // of the click.
        this.ShopManager.SendMessage("BuyDollar", ShopType);
        while (i < 10)
        {
            i++;
            yield return null;
        }
        this.transform.localScale = new Vector3(this.button_scale_X, this.button_scale_Y, this.transform.localScale.z);
    }
    
    public virtual void Main()
    {
    }
}
