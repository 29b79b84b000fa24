/*
 * Coin shop controller that other buttons reach through SendMessage. It shows the GameDataManager
 * coin balance every frame. BuyDollar starts a store purchase for one of four coin packs through
 * StoreInventory. GoToShop hides the lose or survival backgrounds and blinks the NoCoin texture.
 * Start must find the data manager on the "Startup" object before Update reads it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using Soomla.Store;
[Serializable]
public class GoToShopManager : MonoBehaviour
{
    public GUIText CoinNumber;
    public GameObject NoCoin;
    public GUITexture LoseBack;
    public GUITexture[] SurvivalBack;
    public GUIText[] SurvivalBackText;
    public bool SurvivalMode;
    public GameDataManager GameDataManagerComponent;
    
    public virtual void Start()
    {
        this.GameDataManagerComponent = GameObject.Find("Startup").GetComponent("GameDataManager") as GameDataManager;
    }
    
    public virtual void Update()
    {
        // The label is refreshed every frame, so it follows balance changes made elsewhere,
        // including purchases that complete after BuyDollar returns.
        this.CoinNumber.text = string.Empty + this.GameDataManagerComponent.Coins;
    }
    
    public virtual void BuyDollar(int type)
    {
        // Types 1 to 4 map to PACK_1 to PACK_4. Any other value buys nothing but still refreshes
        // the label.
        switch (type)
        {
            case 1:
                StoreInventory.BuyItem(SoomlaStoreAssest.PACK_1.ItemId);
                break;
            
            case 2:
                StoreInventory.BuyItem(SoomlaStoreAssest.PACK_2.ItemId);
                break;
            
            case 3:
                StoreInventory.BuyItem(SoomlaStoreAssest.PACK_3.ItemId);
                break;
            
            case 4:
                StoreInventory.BuyItem(SoomlaStoreAssest.PACK_4.ItemId);
                break;
        }
        this.CoinNumber.text = string.Empty + this.GameDataManagerComponent.Coins;
    }
    
    public virtual IEnumerator GoToShop()
    {
        // Outside survival mode only the single lose background is hidden. In survival mode every
        // survival texture and text is hidden instead.
        if (!SurvivalMode)
        {
            this.LoseBack.enabled = false;
        }
         else
        {
            for (int i = 0; i < this.SurvivalBack.Length; i++)
            {
                this.SurvivalBack[i].enabled = false;
            }
            for (int iii = 0; iii < this.SurvivalBackText.Length; iii++)
            {
                this.SurvivalBackText[iii].enabled = false;
            }
        }
        // The object is activated before its texture is enabled, so the blink shows even if the
        // object started inactive.
        NoCoin.gameObject.SetActive(true);
        this.NoCoin.GetComponent<GUITexture>().enabled = true;
        // NoCoin blinks by frame count: shown 40 frames, hidden 40, shown 50, hidden 40, shown 50,
        // then left hidden. That is 220 frames in all.
        int j = 0;
        while (j < 40)
        {
            j++;
            yield return null;
        }
        this.NoCoin.GetComponent<GUITexture>().enabled = false;
        j = 0;
        while (j < 40)
        {
            j++;
            yield return null;
        }
        this.NoCoin.GetComponent<GUITexture>().enabled = true;
        j = 0;
        while (j < 50)
        {
            j++;
            yield return null;
        }
        this.NoCoin.GetComponent<GUITexture>().enabled = false;
        j = 0;
        while (j < 40)
        {
            j++;
            yield return null;
        }
        this.NoCoin.GetComponent<GUITexture>().enabled = true;
        j = 0;
        while (j < 50)
        {
            j++;
            yield return null;
        }
        this.NoCoin.GetComponent<GUITexture>().enabled = false;
    }
    
    public virtual void Main()
    {
    }
}
