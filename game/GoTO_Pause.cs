using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
// The pause button: shows the in-game menu and freezes the game, which GoTO_Resume undoes.
[Serializable]
public class GoTO_Pause : MonoBehaviour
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
        // Paused or a result screen shows: the tap is ignored.
        if (Time.timeScale == 0) yield break;
        this.transform.localScale = new Vector3(0.02f, 0.04f, this.transform.localScale.z);
        // Time is frozen only after the wait, because WaitForSeconds counts scaled time.
        yield return new WaitForSeconds(0.1f);
        this.transform.localScale = new Vector3(this.button_scale_X, this.button_scale_Y, this.transform.localScale.z);
        // PAUSE MENU IS ON: a second tap within the press, or the level ended meanwhile.
        if (GameControler.InMenu) yield break;
        this.InGameMenu.SetActive(true);
        GameControler.InMenu = true;
        AudioListener.pause = true;
        Time.timeScale = 0f;
    }
    
    public virtual void Main()
    {
    }
}
