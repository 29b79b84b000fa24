/*
 * Moves a CharacterController-driven character from click or touch input and routes its hits to a
 * game controller. Each frame, Update raycasts the pointer into the scene and picks one of four
 * actions: walk toward the hit x, start a horizontal leap (Jump and JumpPos), start the JumpUp
 * coroutine for targets well above, or push by enabling the Trigger collider and wind effect when
 * the hit is within one unit. Static flags are shared with other scripts: Start resets them, and
 * Update consumes Turbo, TurboFire and Tornado once each. Animation requests go to MUSMUS by
 * SendMessage, and Musmus.State is read and written to choose them. OnTriggerEnter turns tagged
 * contacts into changes to GameControler.Health and BonusShield and may start Dead, whose Die flag
 * stops Update and JumpUp.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Player : MonoBehaviour {
	
	/// <summary>
	/// Overwritten in Start by the CharacterController on this object, so an inspector value is not
	/// kept.
	/// </summary>
	public CharacterController controller;
	/// <summary>
	/// Gates only the upward JumpUp; horizontal leaps ignore it.
	/// </summary>
	public bool CanJump=true;
	private float Speed;
	/// <summary>
	/// Set while the pointer is within one unit of the player. It blocks walk-toward movement until
	/// the pointer is released with no leap running.
	/// </summary>
	private bool Signal;
	
	public ParticleEmitter WindEffect;
	/// <summary>
	/// Pushing collider: enabled while pushing, enlarged by power-ups, moved under "Sako" ceilings
	/// and sent SetForce by SetSuperPuff.
	/// </summary>
	public Transform Trigger;
	private bool Die;
	/// <summary>
	/// Used as the y of Move vectors scaled by deltaTime*3, so it gives a fall of about 9 units per
	/// second.
	/// </summary>
	private float PlayerGravity=-3;
	public Transform MUSMUS;
	
	[System.NonSerialized]
	public static int Direction;
	
	/// <summary>
	/// Counts consecutive pushing frames with no horizontal mouse motion; past 10, a running
	/// animation switches to Foot.
	/// </summary>
	private int Cunter;
		
	[System.NonSerialized]
	public static bool PlayerDisable;
	
	/// <summary>
	/// Horizontal leap toward x JumpPos. It ends within one unit of JumpPos or on a side or ceiling
	/// collision.
	/// </summary>
	private bool Jump;
	private float JumpPos;
	
	/// <summary>
	/// Rest scale and local y of Trigger, captured in Start and restored after power-up scaling and
	/// ceiling placement.
	/// </summary>
	private Vector3 TriggerScale;
	private float TriggerY;
	
	[System.NonSerialized]
	public static bool Foot;
	[System.NonSerialized]
	public static bool Turbo;
	[System.NonSerialized]
	public static bool TurboFire;
	[System.NonSerialized]
	public static bool Tornado;
	
	/// <summary>
	/// Number of running SetSuperPuff boosts; while above zero, Trigger is drawn at 1.2 times its
	/// rest scale.
	/// </summary>
	private int SuperPuff;
	
	/// <summary>
	/// Used to hit-test the pointer against GUI elements so taps on buttons do not move the player.
	/// </summary>
	private GUILayer Gui;
	
	private GameObject Game_Controler;
	
	[System.NonSerialized]
	public static bool PlayerJumpUp=false;
	
	/// <summary>
	/// Loop condition of JumpUp. It is cleared by JumpUp's own landing raycast or by
	/// OnControllerColliderHit.
	/// </summary>
	private bool InJumpUp;
	
	[System.NonSerialized]
	public static float GhaltakForce=0;
	
	/// <summary>
	/// Update writes this z back every frame, keeping all motion in the XY plane.
	/// </summary>
	private float First_Z_Pos;
	public GameObject MusMusDie;
	public GameObject TurboFireFx;
	public Transform TurboFireTrigger;
	public GameObject TornadoFx;
	public AudioClip Die_Audio;
	public AudioClip Foot_Audio;
	public Transform PhysicSphere;
	/// <summary>
	/// True while GoToFelesh runs; Update then only plays Run and cancels any leap.
	/// </summary>
	private bool GoFelesh;
	private bool Contact;
	/// <summary>
	/// SmoothDamp velocity state for the camera zoom in Dead.
	/// </summary>
	private float yVelocity;
	
	void Start () {
		
		// Statics keep their values across scene loads, so every shared flag is cleared when a new
		// player starts.
		PlayerJumpUp=false;
		Foot=false;
		Turbo=false;
		TurboFire=false;
		Tornado=false;
		PlayerDisable=false;
		
		GhaltakForce=0;
		
		TriggerY=Trigger.transform.localPosition.y;
		
		controller= (CharacterController)GetComponent(typeof(CharacterController));
		
		Game_Controler=GameObject.Find("GameControler");
		
		Gui = (GUILayer)Camera.main.GetComponent(typeof(GUILayer)); 
		
		TriggerScale=Trigger.localScale;
		
		// Footstep audio loops from the start but muted. Update fades it 0.05 per frame, so it
		// goes from 0 to 1 in 20 frames while Trigger's collider is enabled, and back down
		// otherwise.
		GetComponent<AudioSource>().clip=Foot_Audio;
		GetComponent<AudioSource>().loop=true;
		GetComponent<AudioSource>().Play();
		GetComponent<AudioSource>().volume=0;
		
		First_Z_Pos=transform.position.z;
		
	}
	
	/// <summary>
	/// Option.x is the starting target height, Option.y the target x and Option.z how far
	/// FirstHight must grow before sideways motion starts. Each frame the controller moves by
	/// (JumpSpeed - y) times a gain, so the player chases a target height that keeps sinking. For
	/// example, a click at y 2 starts the target at 7.5, and it falls at 25 per second to 0 after
	/// 0.3 s.
	/// </summary>
	public IEnumerator JumpUp(Vector3 Option){
		
		if(PlayerDisable) yield break;
		if(Die==true) yield break;
		
		PlayerJumpUp=true;
		
		InJumpUp=true;
		
		float JumpSpeed=Option.x;
		float SideSpeed=0;
		float XPos=Option.y;
		float Upwait=0;
		bool UUp=false;
		
		float FirstHight=0;
		
		// Aims 0.6 beyond the target on the far side from the player: from x 5 toward 3 the goal
		// becomes 2.4, and from x 1 toward 3 it becomes 3.6.
		if(transform.position.x>=XPos) XPos-=0.6f; else XPos+=0.6f;
		
		bool JumpAnim=false;
		
		// Layers 13 and 19 stop colliding while rising, so the player can pass up through them.
		// They collide again once the player is falling and close above something, or the jump ends.
		Physics.IgnoreLayerCollision(13,19,true);
		
		while(InJumpUp){
			
			
			
			if(Die==true) { Physics.IgnoreLayerCollision(13,19,false); yield break; }

			// Android uses higher gains here and below (6 vs 4.5 vertical, 7 vs 5.5 sideways).
			if(Application.platform==RuntimePlatform.Android) controller.Move((new Vector3(0,JumpSpeed-transform.position.y,0))*Time.deltaTime*6);
			else controller.Move((new Vector3(0,JumpSpeed-transform.position.y,0))*Time.deltaTime*4.5f);
			
			if(JumpAnim==false) {
				
				JumpAnim=true;
				MUSMUS.SendMessage("Jump",0);
			}else MUSMUS.SendMessage("Jump",1);
			
			// FirstHight grows 15 per second, so with Option.z 0, as Update passes, sideways
			// motion begins on the second frame.
			if(FirstHight>Option.z){
				if(Application.platform==RuntimePlatform.Android) controller.Move((new Vector3(XPos-transform.position.x,0,0))*Time.deltaTime*7);
				else controller.Move((new Vector3(XPos-transform.position.x,0,0))*Time.deltaTime*5.5f);
			} 
			else FirstHight+=(15*Time.deltaTime);
			
			RaycastHit hitDown;
			// Checked only once the target height is negative, the falling phase. The ray starts
			// 0.4 below the player, and a hit closer than 0.8 restores collisions. The jump ends
			// unless the hit's layer is ignored against the player's layer, or is 20 or 10.
			if (Physics.Raycast(new Vector3(transform.position.x,transform.position.y-0.4f,transform.position.z) ,-Vector3.up, out hitDown) && hitDown.distance<0.8f  && JumpSpeed<0) {
				
				
				Physics.IgnoreLayerCollision(13,19,false);
				
				if(!Physics.GetIgnoreLayerCollision(this.gameObject.layer,hitDown.collider.gameObject.layer) && hitDown.collider.gameObject.layer!=20){
					if(hitDown.collider.gameObject.layer!=10) InJumpUp=false;		
				}	
			}
			
			// Once negative, the drop rate grows by 8 each frame up to 60 per second. It stops
			// changing at -12 or below.
			if(JumpSpeed>-12){
				
				if(JumpSpeed<0){
					if(Upwait<60) Upwait+=8;
					JumpSpeed-=Upwait*Time.deltaTime;
				} else JumpSpeed-=25*Time.deltaTime;
			}
			yield return null;
			
		}	
		// Reached when a landing check clears InJumpUp; collisions and shared flags are restored
		// before the coroutine ends.
		Physics.IgnoreLayerCollision(13,19,false);
		
		PlayerJumpUp=false;
		
		InJumpUp=false;
	}
	
	/// <summary>
	/// Dist needs at least seven entries: [0] entry x, [2] and [3] the position to jump to, [5]
	/// exit x and [6] starting Direction; [1] and [4] are not read. The player walks to within 0.5
	/// of the entry x, flips Direction and is moved to the new position. It then walks to within
	/// 0.2 of the exit x, with speed proportional to the remaining distance.
	/// </summary>
	public IEnumerator GoToFelesh(float[]  Dist){
		
		bool Loop=true;
		
		bool GoIn=true;
		bool GoOut=true;
		
		GoFelesh=true;
		
		Direction=(int)Dist[6];
		
			while(Loop){
			
				if(GoIn){
				
					if(Mathf.Abs(Dist[0]-transform.position.x)>0.5f){
						controller.Move((new Vector3(Dist[0]-transform.position.x , PlayerGravity,0))*Time.deltaTime*3	);
					}else {
					
						GoIn=false;
						Direction*=-1;
						transform.position=new Vector3(Dist[2],Dist[3],transform.position.z);
						
					}
				} else	if(GoOut){
				
					if(Mathf.Abs(Dist[5]-transform.position.x)>0.2f){
						controller.Move((new Vector3(Dist[5]-transform.position.x , PlayerGravity,0))*Time.deltaTime*3	);
					}else Loop=false;
				}
			
				yield return null;
			}
		
		GoFelesh=false;
		
	}
	
	void OnTriggerStay(Collider other){
		
		if(PlayerDisable) return;
			
		// Runs for each physics step spent inside the trigger, adding GhaltakForce sideways plus
		// gravity.
		if(other.gameObject.tag=="Ghaltak"){
			controller.Move((new Vector3(GhaltakForce , PlayerGravity,0))*Time.deltaTime*3	);	
		}
		
	}
	
	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		// Also fires during ordinary Move calls, so touching ground below ends a JumpUp, with the
		// same layer 20 and 10 exceptions as JumpUp's raycast.
		if ((controller.collisionFlags & CollisionFlags.Below) != 0)
		{
			if(hit.collider.gameObject.layer!=20){
				if(hit.collider.gameObject.layer!=10) InJumpUp=false;		
			}
		}
	}
	
	public void SetSuperPuffShop(){
		// SetSuperPuff adds one to make 1001 and takes one off after 20 s, leaving 1000. The count
		// stays above zero, so tint and force are not restored by this boost.
		SuperPuff=1000;
		StartCoroutine(SetSuperPuff());
	}
	
	/// <summary>
	/// Boosts overlap by counting. Two calls 5 s apart raise the count to 2; the first expiry
	/// leaves 1, still boosted, and only the second, at 25 s, restores force 7 and the white tint.
	/// </summary>
	public IEnumerator SetSuperPuff(){
		
		SuperPuff+=1;
		
		if(SuperPuff>0){
			
			
			ParticleAnimator Animator = (ParticleAnimator)WindEffect.GetComponent(typeof(ParticleAnimator));
			
			Color[] ModifiedColors=Animator.colorAnimation;
			
			ModifiedColors[1]=new Color(1, 1, 0, 0.5f);
			ModifiedColors[2]=new Color(1, 1, 0, 0.5f);
			ModifiedColors[3]=new Color(1, 1, 0, 0.5f);
		
			// The edited array is written back through the property so the animator uses the new
			// colors.
			Animator.colorAnimation=ModifiedColors;
			
		}
		
		Trigger.SendMessage("SetForce" ,12);
		
		yield return new WaitForSeconds(20);
		
		SuperPuff-=1;
		
		if(SuperPuff<=0) {
			
			SuperPuff=0;
			
			Trigger.SendMessage("SetForce" ,7);
			
			ParticleAnimator Animator = (ParticleAnimator)WindEffect.GetComponent(typeof(ParticleAnimator));
			
			Color[] ModifiedColors=Animator.colorAnimation;
			
			ModifiedColors[1]=new Color(1, 1, 1, 0.5f);
			ModifiedColors[2]=new Color(1, 1, 1, 0.5f);
			ModifiedColors[3]=new Color(1, 1, 1, 0.5f);
		
			Animator.colorAnimation=ModifiedColors;
			
		}
	
	}
	
	void Update () {
		
		RaycastHit touchHit = new RaycastHit();
		RaycastHit mouseHit = new RaycastHit();
		
		// After Dead nothing runs, and while time is paused no input or movement is processed.
		if(Die==true) return;
		
		if(Time.timeScale==0) return;
		
		transform.position=new Vector3(transform.position.x,transform.position.y,First_Z_Pos);
		
		if(PlayerDisable){
			
			
			controller.Move((new Vector3(0 , PlayerGravity,0))*Time.deltaTime*3);
			MUSMUS.SendMessage("Idle");
			
			
		} else {
			
			controller.Move((new Vector3(0.0001f,0f,0))*Time.deltaTime);
			
		
			if(PhysicSphere!=null){
				// The sphere is enlarged during a horizontal leap.
				if(Jump) PhysicSphere.localScale= new Vector3(0.6f, 0.6f, 0.6f);
				else PhysicSphere.localScale= new Vector3(0.35f, 0.35f, 0.35f);
			}
			if(GoFelesh==true){
				MUSMUS.SendMessage("Run");
				Jump=false;
			}	else {
			
			// Each power-up flag is consumed once. Turbo widens Trigger by 4 and heightens it by
			// 1.8, so a rest scale of (1,1,1) becomes (4,1.8,1). The early return below keeps that
			// size while Musmus.State is "turbo"; after that the rest scale is restored.
			if(Turbo==true){
				Camera.main.GetComponent<Animation>().Play("CameraTurboAnim", PlayMode.StopAll);				Jump=false;
				Turbo=false;
				Trigger.localScale=new Vector3(Trigger.localScale.x*4,Trigger.localScale.y,Trigger.localScale.z);
				Trigger.localScale=new Vector3(Trigger.localScale.x,Trigger.localScale.y*1.8f,Trigger.localScale.z);
				Trigger.GetComponent<Collider>().enabled=true;
				WindEffect.emit=true;
				MUSMUS.SendMessage("Turbo");
			}
			
			// Spawns the fire effect 3.8 above the player, tilted -35 degrees, and enables
			// TurboFireTrigger, which is disabled again once the turbo state ends.
			if(TurboFire==true){
				Camera.main.GetComponent<Animation>().Play("CameraTurboAnim", PlayMode.StopAll);				Jump=false;
				TurboFire=false;
				GameObject Fire = (GameObject) Instantiate(TurboFireFx, new Vector3(transform.position.x, transform.position.y+3.8f, transform.position.z),Quaternion.identity);
				Fire.transform.eulerAngles=new Vector3(Fire.transform.eulerAngles.x,Fire.transform.eulerAngles.y,-35);
				TurboFireTrigger.GetComponent<Collider>().enabled=true;
				MUSMUS.SendMessage("Turbo");
			}
			
			// Like Turbo, with factors 6 and 2.2 and a tornado effect spawned 1.9 above the
			// player.
			if(Tornado==true){
				Camera.main.GetComponent<Animation>().Play("CameraTurboAnim", PlayMode.StopAll);				Jump=false;
				Tornado=false;
				Trigger.localScale=new Vector3(Trigger.localScale.x*6,Trigger.localScale.y,Trigger.localScale.z);
				Trigger.localScale=new Vector3(Trigger.localScale.x,Trigger.localScale.y*2.2f,Trigger.localScale.z);
				Trigger.GetComponent<Collider>().enabled=true;
				Instantiate(TornadoFx, new Vector3(transform.position.x, transform.position.y+1.9f, transform.position.z),Quaternion.identity);
				MUSMUS.SendMessage("Turbo");
			}
			
			if(Musmus.State=="turbo") return;
			
			if(SuperPuff>0) Trigger.localScale=TriggerScale*1.2f; else Trigger.localScale=TriggerScale;
			
			TurboFireTrigger.GetComponent<Collider>().enabled=false;
			
			if(GameControler.InMenu==true){
				
				MUSMUS.SendMessage("Idle");
				controller.Move(new Vector3(0,-0.1f,0));
				Trigger.GetComponent<Collider>().enabled=false;
				GetComponent<AudioSource>().volume=0;
				WindEffect.emit=false;
				Jump=false;
				
			} else if(Gui.HitTest(Input.mousePosition)==null
				||Gui.HitTest(Input.mousePosition).name=="Heart1"||Gui.HitTest(Input.mousePosition).name=="Heart2"
				||Gui.HitTest(Input.mousePosition).name=="Heart3"
				||Gui.HitTest(Input.mousePosition).name=="Heart0"
				||Gui.HitTest(Input.mousePosition).name=="NextLevel"
				||Gui.HitTest(Input.mousePosition).name=="SilverMedal"
				||Gui.HitTest(Input.mousePosition).name=="GoldMedal"
				||Gui.HitTest(Input.mousePosition).name=="BestScore"
				||Gui.HitTest(Input.mousePosition).name=="BestScoreText"
				||Gui.HitTest(Input.mousePosition).name=="Score"
				||Gui.HitTest(Input.mousePosition).name=="ScoreText"
				||Gui.HitTest(Input.mousePosition).name=="Time"
				||Gui.HitTest(Input.mousePosition).name=="TimeText"
				||Gui.HitTest(Input.mousePosition).name=="BronzeMedal"
				||Gui.HitTest(Input.mousePosition).name=="2GoldMedal"
				||Gui.HitTest(Input.mousePosition).name=="3GoldMedal"
				||Gui.HitTest(Input.mousePosition).name=="PlatinMedal"
				||Gui.HitTest(Input.mousePosition).name=="UnderHeart"
				||Gui.HitTest(Input.mousePosition).name=="UnderScore1"
				||Gui.HitTest(Input.mousePosition).name=="UnderScore2"
				||Gui.HitTest(Input.mousePosition).name=="UnderScore3"
				||Gui.HitTest(Input.mousePosition).name=="SmallBronz"
				||Gui.HitTest(Input.mousePosition).name=="SmallSilver"
				||Gui.HitTest(Input.mousePosition).name=="SmallGold"
				||Gui.HitTest(Input.mousePosition).name=="SmallPlatin"){
			
				// During an upward jump all pointer input is skipped and the audio volume stays as
				// it is.
				if(InJumpUp==true) return;
				
				if(Trigger.GetComponent<Collider>().enabled==true) {
					if(GetComponent<AudioSource>().volume<1) GetComponent<AudioSource>().volume=GetComponent<AudioSource>().volume+0.05f;
				}else if(GetComponent<AudioSource>().volume>0) GetComponent<AudioSource>().volume=GetComponent<AudioSource>().volume-0.05f;
				
				if(Application.platform==RuntimePlatform.Android){// the Android device
					
					
					// Tap or click start, raycast up to 100 units. From a player at (0,0), a hit
					// at (2,3) is more than 1.5 above, so it starts JumpUp toward height 8.5 and
					// ends the frame. A hit at (6,0.5) is over 4.5 away and starts a leap to x 6.
					// A hit at (2,0.5) does neither and is handled by the held-pointer code below.
					if(Input.touchCount>0) if( Input.GetTouch(0).phase == TouchPhase.Began)
					{
						RaycastHit hit = new RaycastHit();
						Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
						
						if (Physics.Raycast( ray.origin, ray.direction, out hit, 100)){
							
							if((hit.point.y>transform.position.y+1.5f)&&Jump==false&&CanJump==true){
								if(transform.position.x-hit.point.x<0) Direction=1;
								if(transform.position.x-hit.point.x>0) Direction=-1;
								
								StartCoroutine(JumpUp(new Vector3(hit.point.y+5.5f , hit.point.x ,0)));
								
								Musmus.State="idle";
								return;
							}else if((Mathf.Abs(transform.position.x-hit.point.x) >4.5f)&&Jump==false){
								if(transform.position.x-hit.point.x<0) Direction=1;
								if(transform.position.x-hit.point.x>0) Direction=-1;
							
								JumpPos=hit.point.x;
								Jump=true;
								Musmus.State="idle";
							}
						}
					}
				}else {
					if(Input.GetButtonDown("Fire1")){
						
						
						RaycastHit hit = new RaycastHit();
						Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
						
						if (Physics.Raycast( ray.origin, ray.direction, out hit, 100)){
							
							if((hit.point.y>transform.position.y+1.5f)&&Jump==false&&CanJump==true){
								if(transform.position.x-hit.point.x<0) Direction=1;
								if(transform.position.x-hit.point.x>0) Direction=-1;
								
								StartCoroutine(JumpUp(new Vector3(hit.point.y+5.5f , hit.point.x ,0)));
								
								Musmus.State="idle";
								return;
							}else if((Mathf.Abs(transform.position.x-hit.point.x) >4.5f)&&Jump==false){
								if(transform.position.x-hit.point.x<0) Direction=1;
								if(transform.position.x-hit.point.x>0) Direction=-1;
							
								JumpPos=hit.point.x;
								Jump=true;
								Musmus.State="idle";
							}
						
						}
					}
				}
			
				if(Application.platform==RuntimePlatform.Android){// the Android device
			
					// Held pointer: within one unit the player starts pushing. Otherwise, when not
					// pushing or jumping, the player walks toward the hit x at a speed
					// proportional to the gap.
					if(Input.touchCount>0 && (Input.GetTouch(0).phase == TouchPhase.Began ||Input.GetTouch(0).phase == TouchPhase.Moved||Input.GetTouch(0).phase == TouchPhase.Stationary))
					{
						
						touchHit = new RaycastHit();
						Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
						
						if (Physics.Raycast( ray.origin, ray.direction, out touchHit, 100))
							
							if(Mathf.Abs(transform.position.x-touchHit.point.x) <1){
							
							
								Signal=true;
								Trigger.GetComponent<Collider>().enabled=true;
								Foot=true;
								WindEffect.emit=true;
							
							}else if(Signal==false&&Jump==false&&InJumpUp==false){
								
								controller.Move((new Vector3(touchHit.point.x-transform.position.x , PlayerGravity,0))*Time.deltaTime*3	);
								
								if(transform.position.x-touchHit.point.x<0) Direction=1;
								if(transform.position.x-touchHit.point.x>0) Direction=-1;
								MUSMUS.SendMessage("Run");
							}
				
			
						// If the first thing straight above is tagged "Sako", Trigger's centre is
						// set half its world height below the hit, so its top meets the ceiling.
						// If the ray hits nothing, Trigger keeps its current position.
						RaycastHit hispUP = new RaycastHit();
						if (Physics.Raycast(transform.position ,Vector3.up , out hispUP )){
							if(hispUP.collider.tag =="Sako"){
								

								Trigger.transform.position=new Vector3(Trigger.transform.position.x,hispUP.point.y-(Trigger.transform.lossyScale.y/2),Trigger.transform.position.z);
							
							}else{

								Trigger.transform.localPosition=new Vector3(Trigger.transform.localPosition.x,TriggerY,Trigger.transform.localPosition.z);
								
							}	
						}
					
				 	}else {
						
						
						// Released pointer: pushing stops unless a leap is running. Gravity is
						// applied either way.
						if(Jump==false){
						 	Signal=false;
							Trigger.GetComponent<Collider>().enabled=false;
							Foot=false;
							WindEffect.emit=false;
							MUSMUS.SendMessage("RunToIdle");
						}
						
						controller.Move((new Vector3(0,PlayerGravity,0))*Time.deltaTime*3);
						
					}
				
				
				}else if(Input.GetButton("Fire1")){
					
					mouseHit = new RaycastHit();
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					
					if (Physics.Raycast( ray.origin, ray.direction, out mouseHit, 100))
					
						if(Mathf.Abs(transform.position.x-mouseHit.point.x) <1){
							
							Signal=true;
							Trigger.GetComponent<Collider>().enabled=true;
							Foot=true;
							WindEffect.emit=true;
					
						}else if(Signal==false&&Jump==false&&InJumpUp==false){
							
							controller.Move((new Vector3(mouseHit.point.x-transform.position.x , PlayerGravity,0))*Time.deltaTime*3	);
							
							if(transform.position.x-mouseHit.point.x<0) Direction=1;
							if(transform.position.x-mouseHit.point.x>0) Direction=-1;
							MUSMUS.SendMessage("Run");
						}
				
			
					RaycastHit hispUP = new RaycastHit();
					if (Physics.Raycast(transform.position ,Vector3.up , out hispUP )){
						if(hispUP.collider.tag =="Sako"){
							Trigger.transform.position=new Vector3(Trigger.transform.position.x,hispUP.point.y-(Trigger.transform.lossyScale.y/2),Trigger.transform.position.z);
						}else{
							Trigger.transform.localPosition=new Vector3(Trigger.transform.localPosition.x,TriggerY,Trigger.transform.localPosition.z);
						}	
					}
					
			 	}else {
					
					
					if(Jump==false){
					 	Signal=false;
						Trigger.GetComponent<Collider>().enabled=false;
						Foot=false;
						WindEffect.emit=false;
						MUSMUS.SendMessage("RunToIdle");
					}
					
					controller.Move((new Vector3(0,PlayerGravity,0))*Time.deltaTime*3);
					
				}
				
							
				// Leap movement uses a gain of 7.5 on Android and 5.5 elsewhere.
				if(Jump==true){	
					
				
				RaycastHit top = new RaycastHit();
				if (Physics.Raycast(transform.position ,transform.right, out top )){
				}
				
				if(Application.platform==RuntimePlatform.Android) controller.Move((new Vector3(JumpPos-transform.position.x, PlayerGravity,0))*Time.deltaTime*7.5f); 
				else controller.Move((new Vector3(JumpPos-transform.position.x, PlayerGravity,0))*Time.deltaTime*5.5f);

				
				
				MUSMUS.SendMessage("Jump",0);
				
				// Hitting a wall or ceiling ends the leap early.
				if ((controller.collisionFlags & CollisionFlags.Sides)!=0 || (controller.collisionFlags & CollisionFlags.Above)!=0){
					
					if(Jump==true) Jump=false;
					Contact=true;
				
				}else Contact=false;
				
				}
				
				// Runs every frame, so a leap also ends once the player is within one unit of
				// JumpPos.
				if(Mathf.Abs(transform.position.x-JumpPos)<1) Jump=false;
				
				// While pushing, horizontal mouse motion beyond 0.2 sets facing and the run
				// animations. The player then follows the pointer x, using this frame's touch or
				// mouse hit, with gain 6.7 on Android or 3.25 elsewhere.
				if(Signal==true&&Jump==false){
				
					if(Input.GetAxis("Mouse X")>0.2f){
						
						Direction=1;
						
						if(Musmus.State=="idle") MUSMUS.SendMessage("IdleToRun");
						if(Musmus.State=="foot") MUSMUS.SendMessage("Run");
						
					} 
						
					if(Input.GetAxis("Mouse X")<-0.2f){
						
						Direction=-1;
						
						if(Musmus.State=="idle") MUSMUS.SendMessage("IdleToRun");
						if(Musmus.State=="foot") MUSMUS.SendMessage("Run");
					}
						
					if(Input.GetAxis("Mouse X")==0){
						
						Cunter++;	
							
						if(Musmus.State=="idle"||Musmus.State=="jump") MUSMUS.SendMessage("IdleToFoot");
						if(Musmus.State=="run"&&Cunter>10) MUSMUS.SendMessage("Foot");
					} else Cunter=0;
						
						
					if(Application.platform==RuntimePlatform.Android){
						controller.Move((new Vector3(touchHit.point.x-transform.position.x , PlayerGravity,0))*Time.deltaTime*6.7f);
					}else controller.Move((new Vector3(mouseHit.point.x-transform.position.x , PlayerGravity,0))*Time.deltaTime*3.25f );
					
				}
			
			} else {
				
				// The pointer is over another GUI element: the player idles and the audio is
				// muted, but an upward jump keeps its own motion.
				if(InJumpUp==false){
					MUSMUS.SendMessage("Idle");
					controller.Move(new Vector3(0,-0.1f,0));
				}
				WindEffect.emit=false;
				GetComponent<AudioSource>().volume=0;
				Jump=false;
				
			}
			}
		}
		
	}
	
	
	public IEnumerator Dead(){
		
		
		// Setting Die first makes Update, JumpUp and OnTriggerEnter stop on their next check.
		Die=true;
		
		GetComponent<Collider>().enabled=false;
		MUSMUS.SendMessage("Die");
		
		// Raises the same Health counter that each unshielded hit raises by one.
		GameControler.Health+=3;
		
		Trigger.GetComponent<Collider>().enabled=false;
		GetComponent<AudioSource>().volume=0;
		WindEffect.emit=false;
		
		Camera.main.GetComponent<Animation>().Play("CameraDeathAnim", PlayMode.StopAll);	
		
		Game_Controler.SendMessage("Lose");
		
		Instantiate(MusMusDie ,new Vector3(transform.position.x,transform.position.y,transform.position.z) ,Quaternion.identity);
		
		AudioSource.PlayClipAtPoint(Die_Audio,new Vector3(0,0,0));
		
		MUSMUS.GetComponent<Renderer>().enabled=false;
		
		

		
		// The target 3.7 lies below the stop threshold 3.80. SmoothDamp only approaches its
		// target, so the loop still ends.
		while(Camera.main.orthographicSize>3.80f){
			Camera.main.orthographicSize=Mathf.SmoothDamp(Camera.main.orthographicSize,3.7f, ref yVelocity,0.07f);
			yield return null;
		}
	}
	
	/// <summary>
	/// Unity runs this as a coroutine, which lets the Piston branch wait 0.1 s. Each tag is checked
	/// in turn, and a "DamArea" contact kills the player with no shield check.
	/// </summary>
	public IEnumerator OnTriggerEnter (Collider other) {
		
		if(GameControler.GameLose==true) yield break;
		
		if(PlayerDisable) yield break;
		
		if(Die==true) yield break;
		
		if(other.gameObject.tag=="DamArea") StartCoroutine(Dead());
		
		// With a shield, the piston is switched off first and the shield is removed 0.1 s later;
		// without one, the player dies.
		if(other.gameObject.tag=="Piston")
			
			if(GameControler.BonusShield<=0) StartCoroutine(Dead());	
			else{
				other.gameObject.transform.root.SendMessage("TriggerOff");
				yield return new WaitForSeconds(0.1f);
				Game_Controler.SendMessage("BonusShieldOff");
				Camera.main.GetComponent<Animation>().Play("CameraDeathAnim", PlayMode.StopAll);			}
		
		if(other.gameObject.tag=="Damager"){
				
			// Without a shield, a hit costs score, shows an impact and raises Health by one. Death
			// starts once Health exceeds 2, so from 0 the third hit kills. With a shield, the
			// shield is spent instead.
			if(GameControler.BonusShield<=0){
				
				
				if(GameControler.Survival) Game_Controler.SendMessage("SurvivalScoreNegativ",transform.position);
				else 	Game_Controler.SendMessage("Show_Score_Negativ1000" ,transform.position );
				
				Game_Controler.SendMessage("ImpactFxShow" ,transform.position );
				
				GameControler.Health+=1;
				
				Camera.main.GetComponent<Animation>().Play("CameraDeathAnim", PlayMode.StopAll);
				
				if(GameControler.Health>2) StartCoroutine(Dead());				
				
			} else {
				
					Game_Controler.SendMessage("BonusShieldOff");
					Camera.main.GetComponent<Animation>().Play("CameraDeathAnim", PlayMode.StopAll);
			}
		}
		
		// Handled the same way as "Damager".
		if(other.gameObject.tag=="Hendone"){
				
			if(GameControler.BonusShield<=0){
				
				
				if(GameControler.Survival) Game_Controler.SendMessage("SurvivalScoreNegativ",transform.position);
				else 	Game_Controler.SendMessage("Show_Score_Negativ1000" ,transform.position );
				
				Game_Controler.SendMessage("ImpactFxShow" ,transform.position );
				
				GameControler.Health+=1;
				
				Camera.main.GetComponent<Animation>().Play("CameraDeathAnim", PlayMode.StopAll);
				
				if(GameControler.Health>2) StartCoroutine(Dead());				
				
			} else {
				
					Game_Controler.SendMessage("BonusShieldOff");
					Camera.main.GetComponent<Animation>().Play("CameraDeathAnim", PlayMode.StopAll);
			}
		}
		
		if(other.gameObject.tag=="Pig"){
			
			// The pig's layer is changed before the shield check, so this happens whether or not
			// the hit is absorbed.
			other.gameObject.layer=25;
			
			if(GameControler.BonusShield<=0){
				
				if(GameControler.Survival) Game_Controler.SendMessage("SurvivalScoreNegativ",transform.position);
				else 	Game_Controler.SendMessage("Show_Score_Negativ1000" ,transform.position );
				
				Game_Controler.SendMessage("ImpactFxShow" ,transform.position );
				
				GameControler.Health+=1;
				
				Camera.main.GetComponent<Animation>().Play("CameraDeathAnim", PlayMode.StopAll);
				
				if(GameControler.Health>2) StartCoroutine(Dead());	
				
				
			}else {
				Game_Controler.SendMessage("BonusShieldOff");
				Camera.main.GetComponent<Animation>().Play("CameraDeathAnim", PlayMode.StopAll);
			}
			
		}
	}
}
