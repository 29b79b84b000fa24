/*
 * Shop button that trades coins for a stock of one power item. A click squashes the button for ten
 * frames and restores its size, then either buys the item or opens the shop. ShopPowerItem does
 * the buying: it reads and writes the item count and the coin balance on the GameDataManager found
 * on the "Startup" object, then refreshes both on-screen labels. When coins fall short, every
 * child of ShopObject is activated and ShopManager is sent GoToShop. Start must run before a
 * click, because it caches the resting scale and the data manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
[Serializable]
public class BuyPower : MonoBehaviour
{
    public GameObject ShopManager;
    public GameObject ShopObject;
    public GUIText LimitNumberText;
    public int Price;
    public int Value;
    public string ItemID;
    public GUIText CoinNumber;
    private int PowerLimit;
    private float button_scale_X;
    private float button_scale_Y;
    public GameDataManager GameDataManagerComponent;
    public BuyPower() 
    {
        // By default each purchase costs 5000 coins and adds 15 units, and buying is refused once
        // the stored count reaches 60.
        this.Price = 5000;
        this.Value = 15;
        this.ItemID = string.Empty;
        this.PowerLimit = 60;
    }
    
    public virtual void Start()
    {
        this.GameDataManagerComponent = GameObject.Find("Startup").GetComponent("GameDataManager") as GameDataManager;
        this.button_scale_X = this.transform.localScale.x;
        this.button_scale_Y = this.transform.localScale.y;
        // The label reads as count/limit, for example 30/60.
        this.LimitNumberText.text = (string.Empty + this.GameDataManagerComponent.getItem(ItemID)) + "/" + this.PowerLimit;
    }
    
    public virtual IEnumerator OnMouseUp()
    {
        // Pressed look: shrink the button, hold it for ten rendered frames, then restore the scale
        // cached in Start.
        this.transform.localScale = new Vector3(0.01f, 0.02f, this.transform.localScale.z);
        int i = 0;
        while (i < 10)
        {
            i++;
            yield return null;
        }
        this.transform.localScale = new Vector3(this.button_scale_X, this.button_scale_Y, this.transform.localScale.z);
        // A balance equal to Price is enough, and the check runs only after the press animation
        // ends.
        if (GameDataManagerComponent.Coins >= Price)
        {
            this.ShopPowerItem();
        }
         else
        {
            for (int j = 0; j < this.ShopObject.transform.childCount; j++)
            {
                this.ShopObject.transform.GetChild(j).gameObject.SetActive(true);
            }
            this.ShopManager.SendMessage("GoToShop");
        }
    }
    
    public virtual void ShopPowerItem()
    {
        int inGamePowers = 0;
        int coinNumber = 0;
        // The limit is checked before adding, so a count of 59 still buys and becomes 74. At 60 or
        // above nothing changes and no coins are taken.
        if (GameDataManagerComponent.getItem(ItemID) < PowerLimit)
        {
            // With 45 units and 12000 coins, a purchase leaves 60 units and 7000 coins.
            inGamePowers = GameDataManagerComponent.getItem(ItemID) + this.Value;
            GameDataManagerComponent.setItem(ItemID, inGamePowers);
            coinNumber = GameDataManagerComponent.Coins - this.Price;
            GameDataManagerComponent.Coins = coinNumber;
            this.CoinNumber.text = string.Empty + coinNumber;
            this.LimitNumberText.text = (string.Empty + GameDataManagerComponent.getItem(ItemID)) + "/" + this.PowerLimit;
        }
    }
    
    public virtual void Main()
    {
    }
}
