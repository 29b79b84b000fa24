/*
 * Skip-level button that spends 5000 coins to mark the current level as passed and load the next
 * scene. Start hides its texture when LevelCount exceeds the current scene index. A click plays a
 * ten-frame pressed animation, then branches on the balance. With enough coins it records a score
 * of 1000 and one star for this level, deducts the coins and advances. Otherwise it activates the
 * shop children and sends GoToShop to ShopManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
[Serializable]
public class GoTo_Scape : MonoBehaviour
{
    public GameObject ShopManager;
    public GameObject ShopObject;
    private float button_scale_X;
    private float button_scale_Y;
    public GameDataManager GameDataManagerComponent;
    
    public virtual void Start()
    {
        this.GameDataManagerComponent = GameObject.Find("Startup").GetComponent("GameDataManager") as GameDataManager;
        this.button_scale_X = this.transform.localScale.x;
        this.button_scale_Y = this.transform.localScale.y;
        // With LevelCount 5, the texture is hidden at scene index 3 and stays visible at index 5.
        if (GameDataManagerComponent.LevelCount > Application.loadedLevel)
        {
            this.GetComponent<GUITexture>().enabled = false;
        }
    }
    
    public virtual IEnumerator OnMouseUp()
    {
        this.transform.localScale = new Vector3(0.02f, 0.04f, this.transform.localScale.z);
        int i = 0;
        while (i < 10)
        {
            i++;
            yield return null;
        }
        this.transform.localScale = new Vector3(this.button_scale_X, this.button_scale_Y, this.transform.localScale.z);
        // Exactly 5000 coins is enough.
        if (GameDataManagerComponent.Coins >= 5000)
        {
            // Score and star are saved before the coins are taken and the next scene loads.
            GameDataManagerComponent.setLevelScore(Application.loadedLevel, 1000);
            GameDataManagerComponent.setLevelCampaignStar(Application.loadedLevel, 1);
            GameDataManagerComponent.Coins = GameDataManagerComponent.Coins - 5000;
            // Time scale is reset because the button may be pressed while the game is paused.
            Time.timeScale = 1f;
            Application.LoadLevel(Application.loadedLevel + 1);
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
    
    public virtual void Main()
    {
    }
}
