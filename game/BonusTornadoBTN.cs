using UnityEngine;
using System.Collections;

[System.Serializable]
public class BonusTornadoBTN : MonoBehaviour
{

	/// <summary>
	/// Captured in Start before any tap shrinks the button, so the coroutines can restore the
	/// designer's scale.
	/// </summary>
	private float button_scale_X;												// BTN Pic Scale X
	private float button_scale_Y;												// BTN Pic Scale Y 
	
	/// <summary>
	/// Reference layout size; insets, offset and font are multiplied by Screen size over these
	/// values.
	/// </summary>
	public  float Screen_width = 1438;											// 1280 x 768
	public  float Screen_height = 900; //800		
	
	private Vector2 resolution;													// Current Resolution
	private float x;															// x Axis
	private float y;															// y Axis

	private int YPos;
	private int MyHight;

	private GameObject Turbo_BTN;
	private GameObject Fire_BTN;
	private GameObject Time_BTN;
	private GameObject Fan_BTN;
	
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
		// Float division because Screen_width is a float; an int divisor would truncate the ratio.
		y = (Screen.height / Screen_height);
		
		// Calculate Inset Here In Order To Scale BTN:
		// x, y ,width ,height						startup data
		Rect inset = GetComponent<GUITexture>().pixelInset;
		inset.x   		= inset.x 	 * x;
		inset.y   		= inset.y 	 * y;
		
		// Height & Width
		inset.width    = inset.width  * x;
		inset.height   = inset.height * y;			
		GetComponent<GUITexture>().pixelInset = inset;
		
		// Shop count is copied once at Start; only taps here lower it afterwards.
		BonusNumberShop = GameDataManagerComponent.TornadoShop;
		
		BonusNumber = GameObject.Find("TornadoBTN_Num");
		
		// GUIText current pixel offset - scale only x,y
		Vector2 offset = BonusNumber.GetComponent<GUIText>().pixelOffset;
		offset.x = offset.x * x;
		offset.y = offset.y * y;
		BonusNumber.GetComponent<GUIText>().pixelOffset = offset;
		// font-size
		BonusNumber.GetComponent<GUIText>().fontSize = (int)(BonusNumber.GetComponent<GUIText>().fontSize * y);
		
				
		Turbo_BTN = GameObject.Find("TurboBTN");
		Fire_BTN = GameObject.Find("FireBTN");
		Time_BTN = GameObject.Find("TimeBTN");
		Fan_BTN = GameObject.Find("FanBTN");
		
		MyHight = (int)GetComponent<GUITexture>().pixelInset.height;


		// Read after scaling so the fixed slot is in current screen pixels.
		YPos = (int)GetComponent<GUITexture>().pixelInset.y;
 	}
		/// <summary>
		/// Each touch beginning on the button starts its own coroutine, so a multi-touch can spend
		/// more than one tornado.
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
		if(BonusNumberShop+GameControler.BonusTornado > 0)
		{
			// enable GUIText
			if(BonusNumber.GetComponent<GUIText>().enabled != true)	BonusNumber.GetComponent<GUIText>().enabled = true;
			// update
			BonusNumber.GetComponent<GUIText>().text = ""+(BonusNumberShop + GameControler.BonusTornado);
			
			Vector2 offset = BonusNumber.GetComponent<GUIText>().pixelOffset;
			offset.y = GetComponent<GUITexture>().pixelInset.y;
			BonusNumber.GetComponent<GUIText>().pixelOffset = offset;
		}
		// disable GUIText
		else  if (BonusNumber.GetComponent<GUIText>().enabled == true)	BonusNumber.GetComponent<GUIText>().enabled = false;

		// Start Timer To See If We Can Remove The Button			
		if (GameControler.BonusTornado <= 0)
		{
			// Fades 0.02 alpha per frame once earned tornados are gone; other buttons read this
			// alpha to decide their slot.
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
			// Faded button is moved off screen instead of destroyed; the time button still reads
			// its alpha each frame.
			SetInsetY(-2000);
		} else
		{
			// The tornado always keeps the top slot, so the other buttons stack under it.
			SetInsetY(YPos);		
		}
		
}  	
	
	private void SetInsetY(float value)
	{
		Rect inset = GetComponent<GUITexture>().pixelInset;
		inset.y = value;
		GetComponent<GUITexture>().pixelInset = inset;
	}
		
	public IEnumerator OnMouseUp ()
	{
		
        if (Application.isMobilePlatform) yield break ;		// Mobile platforms use touch input
			
		// PAUSE MENU IS ON
    	if (GameControler.InMenu == true) yield break;								// Shop open, stop
   
    // No tornado while in turbo state; the tap is ignored and nothing is spent.
    if (Musmus.State == "turbo")
		{
			// IF MUSMUS IS RUNNIGN TURBO, WE STOP.
			yield break;
			
			}
		
		// Earned tornados are spent before shop ones; the shop counters are lowered together.
		if ((GameControler.BonusTornado > 0) ||																// Check If We Have Bonus Tornado, Yes, Enough Tornados, Remove BTN
			(GameDataManagerComponent.TornadoShop > 0))														// Check If We Got Bonus From Shop, If We Do We Have To Zero The Int
		{
		
		// If Check Finish, Start Using It	
		if (GameControler.BonusTornado > 0)
		{
		// Start Reducing Bonus Tornados One BY One		
		GameControler.BonusTornado --;
		}		
		else
		{
    		GameDataManagerComponent.TornadoShop--;
			BonusNumberShop--;
			GameControler.BonusTornadoShop--;
		}
		
		// PLAY THE SOUND
        GameObject.Find("SoundPlayer").gameObject.SendMessage("TurboSnd");
		
		// SHRINK THE BUTTON UNTIL TIME IS OVER
		transform.localScale =  new Vector3(0.02f, 0.04f, transform.localScale.z);

		// TURN THE TORNADO ON
 		Player.Tornado = true;
		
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
   
    // Same turbo check as the mouse path; both handlers must stay identical.
    if (Musmus.State == "turbo")
		{
			// IF MUSMUS IS RUNNIGN TURBO, WE STOP.
			yield break;
			
			}

		
		if ((GameControler.BonusTornado > 0) ||																// Check If We Have Bonus Tornado, Yes, Enough Tornados, Remove BTN
			(GameDataManagerComponent.TornadoShop > 0))														// Check If We Got Bonus From Shop, If We Do We Have To Zero The Int
		{
		
		// If Check Finish, Start Using It	
		if (GameControler.BonusTornado > 0)
		{
		// Start Reducing Bonus Tornados One BY One		
		GameControler.BonusTornado --;
		}		
		else
		{
    		GameDataManagerComponent.TornadoShop--;
			BonusNumberShop--;
			GameControler.BonusTornadoShop--;
		}
		
		// PLAY THE SOUND
        GameObject.Find("SoundPlayer").gameObject.SendMessage("TurboSnd");
		
		// SHRINK THE BUTTON UNTIL TIME IS OVER
		transform.localScale =  new Vector3(0.02f, 0.04f, transform.localScale.z);

		// TURN THE TORNADO ON
 		Player.Tornado = true;
		
		// WAIT
		yield return new WaitForSeconds(0.2f);
		 
		//DO STUFF
		transform.localScale =  new Vector3(button_scale_X, button_scale_Y, transform.localScale.z);
		
		}
	}	
}
