/*
 * Controls an enemy that spawns inert, becomes active after FirstWait, and then falls under
 * clamped vertical speed and damped sideways motion. Start's coroutine sets Signal, which gates
 * Update. It also retags the object "EnemyGravity", which Enemy1 pulls toward in its
 * OnTriggerStay, and adds the enemy to GameControler.Enemys. Collisions and damage triggers route
 * to Enemy_Die, whose Die flag blocks repeat kills. FastKillOff exempts the enemy from the
 * end-of-wave cull.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;


	[Serializable]
	public class EnemyGravity : MonoBehaviour
	{
        public tk2dAnimatedSprite animSprite;

		private bool Anim = false;
		private int Rand = 1;
		private bool Push = false;
		private bool Die = false;
		public float FirstWait = 1f;
		public float Force_Y = -0.5f;
		public float Force_X;
		private float Sin_change;
		private float Sin;
		private float velocity;
		private float Sin_Min = -0.5f;
		private float Sin_Max = 0.5f;
		private float Sin_Speed = 1f;
		public float MaxVelocity_Y = -5f;
		private GameObject Game_Controler;
		private GameObject Sound_Player;
		private int SinSave = 1;
		/// <summary>
		/// Height half a unit above the spawn point; above it, Update forces a slow descent.
		/// </summary>
		private float FirstPos;
		/// <summary>
		/// Set by a "Trigger" contact; after that, the slow-descent clamp is skipped.
		/// </summary>
		private bool DetectPlayer;
		/// <summary>
		/// False until the spawn delay ends, and Update does nothing until then.
		/// </summary>
		private bool Signal;
		private bool FastDie = true;
		public bool UsGravity = true;
		
		// Use this for initialization
		public virtual IEnumerator Start ()
		{
			Game_Controler=GameObject.Find("GameControler");
			Sound_Player=GameObject.Find("SoundPlayer");
			FirstPos=transform.position.y+0.5f;
			GetComponent<Rigidbody>().useGravity=false;
			Signal=false;
			GetComponent<Collider>().enabled=false;
			gameObject.tag="Untagged";
			yield return new WaitForSeconds(FirstWait);
			gameObject.tag="EnemyGravity";
			if(UsGravity)GetComponent<Rigidbody>().useGravity=true;
			GetComponent<Collider>().enabled=true;
			Signal=true;
			yield return new WaitForSeconds(.2f);
			GameControler.Enemys = GameControler.Enemys+1;
			GetComponent<Rigidbody>().AddForce(new Vector3(0,-500,0));
			GetComponent<Rigidbody>().centerOfMass = new Vector3(0, -0.7f, 0);
			yield break;
		}
		
		/// <summary>
		/// Stops the Update rule that kills this enemy when few remain.
		/// </summary>
		public virtual void FastKillOff (){
			FastDie=false;
		}
		
		public virtual void AddSin (Vector3 Sin){
			Sin_Speed=Sin.x;
			Sin_Min=Sin.y;
			Sin_Max=Sin.z;
		}
		
		public virtual void AddForces (Vector2 Gravity){
			Force_X=Gravity.x;
			Force_Y=Gravity.y;
		}
		
		// Update is called once per frame
		public virtual void Update ()
		{
			if(Time.timeScale==0)return;
			if(!Signal)return;
			// Before the player is detected, an enemy above FirstPos sinks at a fixed 1.5 per
			// second.
			if(transform.position.y>FirstPos){
				if(!DetectPlayer){
					GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, -1.5f, GetComponent<Rigidbody>().velocity.z);
				}}
			// Vertical speed is held roughly between MaxVelocity_Y and 3.4. With the default -5, a
			// fall at -6 becomes -5.1, and a rise at 4 becomes 3.4.
			if(GetComponent<Rigidbody>().velocity.y<MaxVelocity_Y){
				GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, MaxVelocity_Y-0.1f, GetComponent<Rigidbody>().velocity.z);
			}
			if(GetComponent<Rigidbody>().velocity.y>3.5f){
				GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, 3.4f, GetComponent<Rigidbody>().velocity.z);
			}
			// Each frame the flag stays set, velocity is quartered and another TimeBack starts.
			if(GameControler.TimeBonusShow==true){
				GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity / 4;
				SinSave=3;
				StartCoroutine(TimeBack());
			}else{
				SinSave=1;
			}
			GetComponent<Rigidbody>().angularVelocity = GetComponent<Rigidbody>().angularVelocity/1.5f;
			// Horizontal velocity is divided by 1.1 every frame, so 1.0 becomes about 0.91.
			var damped = GetComponent<Rigidbody>().velocity;
			damped.x /= 1.1f;
			GetComponent<Rigidbody>().velocity = damped;
			GetComponent<Rigidbody>().AddForce(new Vector3(Force_X,Force_Y,0));
			// Unlike the other enemies, this cull ignores visibility: below three counted enemies
			// after generation ends, it kills any enemy that has not opted out.
			if(GameControler.Enemys<3 && GameControler.GeneratFinal==true && FastDie==true && Die==false)StartCoroutine(Enemy_Die());
			if(Push == true)return;
			if(Die == true)return;
			// Random pick from 0 to 4: idle three times in five, Pelk and Look once each. A new
			// pick happens only after the current animation ends.
			if(Anim==false)Rand=UnityEngine.Random.Range(0,5);
			if(Rand<3 && Anim==false){
				animSprite.Play("E1_Idle");
				Anim=true;
			}
			if(Rand==3 && Anim==false){
				animSprite.Play("E1_Pelk");
				Anim=true;
			}
			if(Rand==4 && Anim==false){
				animSprite.Play("E1_Look");
				Anim=true;
			}
			if(animSprite.isPlaying()==false)Anim=false;
		}
		
		public virtual IEnumerator TimeBack (){
			yield return new WaitForSeconds(1);
			GameControler.TimeBonusShow=false;
			yield break;
		}
		
		public virtual IEnumerator Enemy_Push (){
			Push=true;
			animSprite.Play("E1_Push");
			while (this.animSprite.isPlaying()) 
			yield return null;
			Push=false;
			yield break;
		}
		
		/// <summary>
		/// Marks the enemy dead and uncounts it before the animation plays, so later hits are
		/// ignored. The collider is disabled, and the object is destroyed when the death animation
		/// ends.
		/// </summary>
		public virtual IEnumerator Enemy_Die ()
		{
			Die=true;
			GameControler.Enemys--;
			animSprite.Play("E1_Die");
			this.transform.localScale=transform.localScale*1.5f;
			GetComponent<Collider>().enabled=false;
			while(this.animSprite.isPlaying()) 
			yield return null;
			UnityEngine.Object.Destroy(this.gameObject);
			yield break;
		}
		
		/// <summary>
		/// A "Trigger" contact ends the slow-descent clamp and plays the push animation.
		/// </summary>
		public virtual void OnTriggerEnter (Collider other)
		{
			if(Die==true)return;
			if(other.gameObject.tag=="Trigger"){
				DetectPlayer=true;
				StartCoroutine(Enemy_Push());
			}
		}
		
		public virtual void OnCollisionEnter (Collision collision)
		{
			if((collision.gameObject.tag=="DamWall")){
				if((Die==false))StartCoroutine(Enemy_Die());
			}
			if(collision.gameObject.tag=="Flower"){
				if(!Die){
					// The sound and effect depend on Health before the increment. A "Flower"
					// contact shows a negative score and raises Health.
					if(GameControler.Health==2){
						Sound_Player.SendMessage("Enemy1GrundedSnd2");
						Sound_Player.SendMessage("EnemyGrundedFXBig",transform.position);
					}else{
						Sound_Player.SendMessage("Enemy1GrundedSnd");
						Sound_Player.SendMessage("EnemyGrundedFX",transform.position);
					}
					Game_Controler.SendMessage("Show_Score_Negativ", new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z-5));
					GameControler.Health++;
					StartCoroutine(Enemy_Die());
				}
			}
			if(collision.gameObject.tag=="Damager"){
				if(!Die){
					Sound_Player.SendMessage("Enemy1DieSnd");
					StartCoroutine(Enemy_Die());
				}
			}
		}
		
		/// <summary>
		/// Stay events repeat every physics step, so the Die guard keeps these damage areas from
		/// starting a second Enemy_Die.
		/// </summary>
		public virtual void OnTriggerStay (Collider other)
		{
			if(other.gameObject.tag=="DamAreaE"){
				if(!Die){
					Sound_Player.SendMessage("Enemy1DieSnd");
					StartCoroutine(Enemy_Die());
				}
			}
			if(other.gameObject.tag=="DamAllEnemy"){
				if(!Die){
					Sound_Player.SendMessage("Enemy1DieSnd");
					StartCoroutine(Enemy_Die());
				}
			}
		}	
		
		public virtual void Main ()
		{
			// Caches the sprite component that Update and the coroutines play through.
			animSprite = (tk2dAnimatedSprite)GetComponent(typeof(tk2dAnimatedSprite));
		}

	}
