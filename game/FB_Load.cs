/*
 * Each frame, Update calls ShowPlayerList, which reads the static
 * GameDataManager.boardPlayersData. While that list is null and the game is online, it shows a
 * spinning loading image through OnGUI, asks GameDataManager to compare scores for the stored
 * mode, level and score, and hides the login button. Offline, it shows the login button. Once the
 * list exists, row k of the name, score and picture arrays is filled from player k. The share and
 * send buttons get the same mode, level and score through initData.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FB_Load : MonoBehaviour
{
    public GUIText[] playersNames;
    public GUIText[] playersScore;
    public GUITexture[] playersPic;
    public GameObject LoginBTN;
    public GameObject ShareBTN;
    public GameObject SendBTN;
    GameObject InviteBTN;
    public GameDataManager GameDataManagerComponent;

    string Mode;
    int Level;
    int Score;

    public void Start(){
        InviteBTN = GameObject.Find("InviteFreinds");
    }

    /// <summary>
    /// Must run before Update reaches the no-data branch, because that branch calls into
    /// GameDataManagerComponent, which is only looked up here.
    /// </summary>
    public void StartScoreBoardGUI(string mode, int level, int score)
    {
        enabled = true;
        Mode = mode;
        Level = level;
        Score = score;
            GameDataManagerComponent = GameObject.Find("Startup").GetComponent("GameDataManager") as GameDataManager;
    }

 		public void  Update(){
		 ShowPlayerList();
 		}

 bool ShowGUI = false;
 public Texture2D LoadingTexture;

     private float rotAngle = 0;

    int width = 1438;
    int height = 900;

     public void OnGUI()
     {

		if (ShowGUI)
		{

		   // Scales from the 1438x900 layout to the current screen; the 1.0f forces float
		   // division.
		   float sx = 1.0f*Screen.width/width;
         float sy = 1.0f*Screen.height/height;

         // The pivot is the centre of the drawn square: 1220+75 = 1295 and 230+75 = 305. Both axes
         // use sx, so the image stays square and centred on the pivot.
         GUIUtility.RotateAroundPivot (rotAngle,new Vector2(1295 * sx, 305 * sx));
         GUI.DrawTexture(new Rect(1220 * sx, 230 * sx, 150 * sx, 150 * sx), LoadingTexture);
			rotAngle += 0.7f;
		}
     }


     // Turns on the facebook friends showing
     public void ShowPlayerList()
     {
			List<object> boardPlayers = GameDataManager.boardPlayersData;
			if (boardPlayers != null){
				// Disable the loading animation
				ShowGUI = false;
            	// The three arrays need at least as many entries as there are players in the list.
            	for (int k = 0; k < boardPlayers.Count; k++)
            	{
            		Dictionary<string, object> player = boardPlayers[k] as Dictionary<string, object>;
            		bool AmITheUser = false;		// True If Name In List Eqaul To FB ID
               		// The current user's row uses GameDataManager.myImage and gets a yellow name.
               		if (object.Equals(player["id"], FB.UserId))
               		{
            			AmITheUser = true;
               			if (GameDataManager.myImage)
               			{
               				playersPic[k].texture = GameDataManager.myImage;
               				playersPic[k].enabled = true;
               			}

               		}else if (  player.ContainsKey("image") && (bool)(player["image"] as Texture))
               		{
               		    playersPic[k].texture = (player["image"] as Texture);
               		    playersPic[k].enabled = true;
               		}
               		if (AmITheUser)
               		{
               		    playersNames[k].color = Color.yellow;
               		}
               		playersNames[k].text = player["first_name"] as string;
               		playersNames[k].enabled = true;
               		string myString= "";
               		// Reads scores[Mode][Level]["score"], with the level as a string key, so level
               		// 3 looks up "3". If any step is missing, the row shows "0".
               		if (player["scores"] != null
						&& (player["scores"] as WyrmTale.JSON)[Mode] != null
						&& ((player["scores"] as WyrmTale.JSON)[Mode] as WyrmTale.JSON)[Level.ToString()] != null
						&& (((player["scores"] as WyrmTale.JSON)[Mode] as WyrmTale.JSON)[Level.ToString()] as WyrmTale.JSON)["score"] != null)					//Score Of Player In List
						myString = (((player["scores"] as WyrmTale.JSON)[Mode] as WyrmTale.JSON)[Level.ToString()] as WyrmTale.JSON)["score"].ToString();
		    	    if (myString != null) 
              {
						myString.Trim();
						if (myString == "") myString = "0";
		    	    }
              else myString = "0";
		    	    playersScore[k].text = myString;
		    	    playersScore[k].enabled = true;
            	}
  						// The buttons are enabled only after the rows are filled, and the share
  						// and send buttons get the values that were used for the lookup.
  						ShareBTN.GetComponent<GUITexture>().enabled = true;
  						((FB_Share)ShareBTN.GetComponent(typeof(FB_Share))).initData(Mode, Level, Score);
  						SendBTN.GetComponent<GUITexture>().enabled = true;
  						((FB_Send)SendBTN.GetComponent(typeof(FB_Send))).initData(Mode, Level, Score);
						InviteBTN.GetComponent<GUITexture>().enabled = true;
       	  }else if ( GameDataManagerComponent.IsOnline )
		  {
            	ShowGUI = true;
            		GameDataManagerComponent.compareMyAndMyFriendsScores(Mode, Level, Score);
					LoginBTN.GetComponent<GUITexture>().enabled = false;
        		}else
					LoginBTN.GetComponent<GUITexture>().enabled = true;
     }
}
