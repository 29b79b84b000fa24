using UnityEngine;
using System.Collections;

[System.Serializable]
public class BonusTimeBTN : MonoBehaviour
{
	
	/// <summary>
	/// Captured in Start before any tap shrinks the button, so the coroutines can restore the
	/// designer's scale after the 0.2 s shrink.
	/// </summary>
	private float button_scale_X;												// BTN Pic Scale X
	private float button_scale_Y;												// BTN Pic Scale Y 
	
	/// <summary>
	/// Reference layout size; insets, text offset and font size are multiplied by Screen size over
	/// these, e.g. 2876 wide gives x = 2.
	/// </summary>
	public  float Screen_width = 1438;											// 1280 x 768
	public  float Screen_height = 900; //800		
	
	private Vector2 resolution;													// Current Resolution
	private float x;															// x Axis
	private float y;															// y Axis
	
	private int YPos;
	private int MyHight;
	
	private GameObject Fan_BTN;
	private GameObject Tornado_BTN;
	
	private GameObject BonusNumber;												// Bonus Number Text
    private int BonusNumberShop;												// Backup Number That Came From Shop And Reset When Bonus Is Over	

	public GameDataManager GameDataManagerComponent;
	
	public void Start () 
	{
  		// get the reference of the components
  	  GameDataManagerComponent = GameObject.Find("Startup").GetComponent("GameDataManager") as GameDataManager;
		// Save InspectorScale
		button_scale_X = transform.localScale.x;
		button_scale_Y = transform.localScale.y;
		
		// Get Resolution For All Calculations (When In Context Of The Game The Resolution Might Change)
		resolution = new Vector2(Screen.width, Screen.height );
		
		// Calculte Current Screen Size X And Y In Relation To What We Configured In The Camera 
		x = (Screen.width / Screen_width);
		// Screen.width is an int but Screen_width is a float, so this is float division; an int
		// here would truncate the ratio to 0 or 1.
		y = (Screen.height / Screen_height);
		
		// Calculate Inset Here In Order To Scale BTN:
		// x, y ,width ,height						startup data
		Rect inset = GetComponent<GUITexture>().pixelInset;
		// Scaling must run once, before YPos and MyHight are read, so the stacking positions below
		// are in current screen pixels.
		inset.x   		= inset.x 	 * x;
		inset.y   		= inset.y 	 * y;
		
		// Height & Width
		inset.width    = inset.width  * x;
		inset.height   = inset.height * y;			
		GetComponent<GUITexture>().pixelInset = inset;
		
		// Shop count is copied once at Start; afterwards only the taps in this class lower it, so
		// shop purchases during play are not shown.
		BonusNumberShop = GameDataManagerComponent.TimeShop;
		
		BonusNumber = GameObject.Find("TimeBTN_Num");
		
		// GUIText current pixel offset - scale only x,y
		Vector2 offset = BonusNumber.GetComponent<GUIText>().pixelOffset;
		offset.x = offset.x * x;
		offset.y = offset.y * y;
		BonusNumber.GetComponent<GUIText>().pixelOffset = offset;
		// font-size
		BonusNumber.GetComponent<GUIText>().fontSize = (int)(BonusNumber.GetComponent<GUIText>().fontSize * y);
		
		// YPos is the scaled top slot; the lower slots are derived from it and MyHight each frame.
		YPos = (int)GetComponent<GUITexture>().pixelInset.y;
		MyHight = (int)GetComponent<GUITexture>().pixelInset.height;
		
		Fan_BTN = GameObject.Find("FanBTN");
		Tornado_BTN = GameObject.Find("TornadoBTN");
 	}
		/// <summary>
		/// Every touch that begins on the button starts its own coroutine, so two fingers on it in
		/// one frame spend two bonuses.
		/// </summary>
		public void  Update(){
			if (Input.touchCount > 0){
				for (int  i = 0; i < Input.touchCount; i++){
					Touch  touch = Input.GetTouch(i);
					if(touch.phase == TouchPhase.Began){
						if(GetComponent<GUITexture>().HitTest(touch.position)){
							StartCoroutine(OnTouchUp());
						}
					}
				}
			}
		
		// UPDATE SCORE/COIN NUMBER
		if(BonusNumberShop+GameControler.BonusTime > 0)
		{
			// enable GUIText
			if(BonusNumber.GetComponent<GUIText>().enabled != true)	BonusNumber.GetComponent<GUIText>().enabled = true;
			// update
			BonusNumber.GetComponent<GUIText>().text = ""+(BonusNumberShop + GameControler.BonusTime);
			
			// The number follows the button's current inset y, so it moves with the button when it
			// changes slot.
			Vector2 offset = BonusNumber.GetComponent<GUIText>().pixelOffset;
			offset.y = GetComponent<GUITexture>().pixelInset.y;
			BonusNumber.GetComponent<GUIText>().pixelOffset = offset;
		}
		// disable GUIText
		else  if (BonusNumber.GetComponent<GUIText>().enabled == true)	BonusNumber.GetComponent<GUIText>().enabled = false;

		// Start Timer To See If We Can Remove The Button			
		if (GameControler.BonusTime <= 0)
		{
			// Fades 0.02 alpha per frame once earned time is gone, about 50 frames from full
			// opacity; the frame-rate sets the real duration.
			if (GetComponent<GUITexture>().color.a > 0)
			{
				Color color = GetComponent<GUITexture>().color;
				color.a -= 0.02f;
				GetComponent<GUITexture>().color = color;
			}
		}
	
		// IF TIME DONE, PUSH THE BUTTON OUTSIDE THE SCREEN - JUST TO BE SAFE. USING DESTROY CAUSES ERROR.
		if(GetComponent<GUITexture>().color.a <= 0 )
		{
			// A fully faded button is kept alive but moved far below the screen, so its Update and
			// the stacking of other buttons keep running.
			SetInsetY(-2000);
		} else
		// NO TORNADO AND NO FAN ON SCREEN, WE CAN PUT THE TIME BUTTON AT ITS MOST UP POSITION
		if (!(Tornado_BTN.GetComponent<GUITexture>().color.a > 0))
		if (!(Fan_BTN.GetComponent<GUITexture>().color.a > 0))
		{
			// Stack order is tornado, fan, then time; a button counts as present while its alpha
			// is above zero, faded ones included.
			SetInsetY(YPos);
		}
		// NO TORNADO ON SCREEN, BUT THERE IS FAN ON SCREEN, SO WE PUT THE TIME IN SECOND PLACE
		else 
		{
			// Each slot is one button height plus 15% spacing lower, e.g. YPos 600 and height 100
			// give 485, or 370 for the third slot.
			SetInsetY(YPos-(MyHight*1.15f));		
		} else 		
		// THERE IS A TORNADO, NO FAN, SO WE PUT THE TIME BUTTON IN SECOND
		if (!(Fan_BTN.GetComponent<GUITexture>().color.a > 0))
		{	
			SetInsetY(YPos-(MyHight*1.15f));		
		} else 
		// THIS IS BAD!!! BOTH FAN AND TORNADO BUTTONS ARE ON SCREEN, WE MOVE OUR TIME BUTTON TO THIRD PLACE. 
		{
			SetInsetY(YPos-(MyHight*2*1.15f));		
		}

}  	
	
	private void SetInsetY(float value)
	{
		Rect inset = GetComponent<GUITexture>().pixelInset;
		inset.y = value;
		GetComponent<GUITexture>().pixelInset = inset;
	}
		
	/// <summary>
	/// Mouse handler for desktop; on mobile platforms the touch path in Update is used instead, so
	/// one tap is not counted twice.
	/// </summary>
	public IEnumerator OnMouseUp ()
	{
		
        if (Application.isMobilePlatform) yield break;		// Mobile platforms use touch input
			
		// PAUSE MENU IS ON
    	if (GameControler.InMenu == true) yield break;								// Shop open, stop
   
		// Earned time is spent before shop time; the three shop counters are lowered together to
		// stay in step.
		if ((GameControler.BonusTime > 0) ||																// Check If We Have Bonus Time, Yes, Enough Time, Remove BTN
			(GameDataManagerComponent.TimeShop > 0))												// Check If We Got Bonus From Shop, If We Do We Have To Zero The Int
		{
		
		// If Check Finish, Start Using It	
		if (GameControler.BonusTime > 0)
		{
		// Start Reducing Bonus Time One BY One		
		GameControler.BonusTime --;
		}		
		else
		{
    		GameDataManagerComponent.TimeShop--;
			BonusNumberShop--;
			GameControler.BonusTimeShop--;
		}
		
		// PLAY THE SOUND
        GameObject.Find("SoundPlayer").gameObject.SendMessage("TimeSnd");
		
		// SHRINK THE BUTTON UNTIL TIME IS OVER
		transform.localScale =  new Vector3(0.02f, 0.04f, transform.localScale.z);

		// RESET FOR TIME BONUS ON/OFF
		GameControler.TimeBonusShow = true;
		
		// WAIT
		yield return new WaitForSeconds(0.2f);
		 
		//DO STUFF
		transform.localScale =  new Vector3(button_scale_X, button_scale_Y, transform.localScale.z);
		
		}
 	}	
	
	public IEnumerator OnTouchUp ()
	{
		
		// PAUSE MENU IS ON
    	if (GameControler.InMenu == true) yield break;								// Shop open, stop
   
		// Same spending rule as the mouse handler; the two must be kept identical.
		if ((GameControler.BonusTime > 0) ||																// Check If We Have Bonus Time, Yes, Enough Time, Remove BTN
			(GameDataManagerComponent.TimeShop > 0))												// Check If We Got Bonus From Shop, If We Do We Have To Zero The Int
		{
		
		// If Check Finish, Start Using It	
		if (GameControler.BonusTime > 0)
		{
		// Start Reducing Bonus Time One BY One		
		GameControler.BonusTime --;
		}		
		else
		{
    		GameDataManagerComponent.TimeShop--;
			BonusNumberShop--;
			GameControler.BonusTimeShop--;
		}
		
		// PLAY THE SOUND
        GameObject.Find("SoundPlayer").gameObject.SendMessage("TimeSnd");
		
		// SHRINK THE BUTTON UNTIL TIME IS OVER
		transform.localScale =  new Vector3(0.02f, 0.04f, transform.localScale.z);

		// RESET FOR TIME BONUS ON/OFF
		GameControler.TimeBonusShow = true;
		
		// WAIT
		yield return new WaitForSeconds(0.2f);
		 
		//DO STUFF
		transform.localScale =  new Vector3(button_scale_X, button_scale_Y, transform.localScale.z);
		
		}
	}	
}
