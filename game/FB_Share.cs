/*
 * Share button that posts the mode, level and score stored by initData to the player's Facebook
 * timeline through GameDataManager, then plays a ten-frame pressed animation. initData must be
 * called first, or the fields keep their unset defaults.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Soomla.Store;
[Serializable]
public class FB_Share : MonoBehaviour
{
    private float button_scale_X;
    private float button_scale_Y;
    private string Mode;
    private int Level;
    private int Score;
    public virtual void Start()
    {
        this.button_scale_X = this.transform.localScale.x;
        this.button_scale_Y = this.transform.localScale.y;
    }
    
    public virtual void initData(string mode, int level, int score)
    {
        this.Mode = mode;
        this.Level = level;
        this.Score = score;
    }
    
    public virtual IEnumerator OnMouseUp()
    {
        this.transform.localScale = new Vector3(0.02f, 0.04f, this.transform.localScale.z);
        // The manager is looked up on every click rather than cached.
        GameDataManager GameDataManagerComponent = GameObject.Find("Startup").GetComponent("GameDataManager") as GameDataManager;
        // Sharing happens only when the SDK reports a login, the manager says it is online and
        // board player data is loaded. Otherwise the click only animates.
        if (FB.IsLoggedIn && GameDataManagerComponent.IsOnline && GameDataManager.boardPlayersData != null)
        {
            GameDataManagerComponent.shareOnMyFreindsFaceBookTimeLine(Mode, Level, Score);
        }
        int i = 0;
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
