/*
 * Drives a drifting enemy: Update slides it sideways with a SmoothDamp oscillation, adds a
 * constant force, culls it once a wave has finished and picks idle animations. Start adds it to
 * GameControler.Enemys. Enemy_Die, guarded by Die, removes it again after a death animation.
 * AddSin and AddForces reconfigure the drift and the force at any time, and a "Trigger" contact
 * strengthens the pull toward balloons in OnTriggerStay.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;


	[Serializable]
	public class EnemyGel : MonoBehaviour
	{
        public tk2dAnimatedSprite animSprite;

		private bool Anim = false;
		private int Rand = 1;
		private bool Push = false;
		private bool Die = false;
		private float Force_Y = -0.1f;
		private float Force_X;
		/// <summary>
		/// Direction flag for the oscillation: 0 heads toward Sin_Max and 1 toward Sin_Min.
		/// </summary>
		private float Sin_change;
		private float Sin;
		/// <summary>
		/// SmoothDamp's running velocity, kept between frames through ref.
		/// </summary>
		private float velocity;
		private float Sin_Min = -0.5f;
		private float Sin_Max = 0.5f;
		private float Sin_Speed = 1f;
		private GameObject Game_Controler;
		private GameObject Sound_Player;
		/// <summary>
		/// Divisor on the sideways drift: 3 during the time bonus and 1 otherwise.
		/// </summary>
		private int SinSave = 1;
		private float ContactGravity = 1.8f;
		
		// Use this for initialization
        public virtual void Start()
        {
            GameControler.Enemys = (GameControler.Enemys + 1);
            Game_Controler = GameObject.Find("GameControler");
            Sound_Player = GameObject.Find("SoundPlayer");
        }

        /// <summary>
        /// x becomes the SmoothDamp time, where 0 disables the drift, and y and z become the lower
        /// and upper bounds.
        /// </summary>
        public virtual void AddSin(Vector3 Sin)
        {
                Sin_Speed = Sin.x;
                Sin_Min = Sin.y;
                Sin_Max = Sin.z;
                }
			
		public virtual void AddForces(Vector2 Gravity)
        {
                Force_X = Gravity.x;
                Force_Y = Gravity.y;
                }
			
		// Update is called once per frame
		public virtual void Update()
        {
            if (Time.timeScale == 0) return;
            // Reset every frame, this overrides the computed centre of mass.
            this.GetComponent<Rigidbody>().centerOfMass = new Vector3(0.5f, .5f, .5f);
            if (Sin_Speed != 0) {
                // The direction flips 0.1 before each bound, because SmoothDamp only approaches
                // its target. With bounds ±0.5, Sin turns back after passing 0.4 or -0.4.
                if (Sin < (Sin_Min + .1f)) Sin_change = 0;
                if (Sin > (Sin_Max - .1f)) Sin_change = 1;
                if ((Sin_change == 0))Sin = Mathf.SmoothDamp(Sin, Sin_Max, ref velocity, Sin_Speed);
                if ((Sin_change == 1))Sin = Mathf.SmoothDamp(Sin, Sin_Min, ref velocity, Sin_Speed);
                // The oscillating value moves the body directly in x, scaled by frame time. Sin
                // 0.45 under the time bonus moves it 0.15 × deltaTime.
                this.GetComponent<Rigidbody>().position = new Vector3((this.GetComponent<Rigidbody>().position.x + ((Sin / SinSave) * Time.deltaTime)), this.GetComponent<Rigidbody>().position.y, this.GetComponent<Rigidbody>().position.z);
                }
            if (GameControler.TimeBonusShow) {
                this.GetComponent<Rigidbody>().velocity = this.GetComponent<Rigidbody>().velocity / 4;
                SinSave = 3;
                StartCoroutine(TimeBack());
                }
            else  SinSave = 1;
            this.GetComponent<Rigidbody>().angularVelocity = this.GetComponent<Rigidbody>().angularVelocity / 1.5f;
            this.GetComponent<Rigidbody>().AddForce(new Vector3(Force_X, Force_Y, 0));
            // Once generation is finished and fewer than five enemies are counted, any off-screen
            // one dies, whatever its height.
            if (GameControler.Enemys < 5 && GameControler.GeneratFinal) {
                if (!this.GetComponent<Renderer>().isVisible) {
                    if (!Die) StartCoroutine(Enemy_Die());
                    }
                }
            // Push is checked before Die, so a pushed enemy also skips the animation picks.
            if (Push) return;
            if (Die) return;
            // As in the other enemies, 0 to 2 plays idle, 3 plays Pelk and 4 plays Look. A new
            // pick happens only after the current animation stops.
            if (!Anim) Rand = UnityEngine.Random.Range(0, 5);
            if (Rand < 3 && !Anim) {
                this.animSprite.Play("E1_Idle");
                Anim = true;
                }
            if (Rand == 3 && !Anim) {
                this.animSprite.Play("E1_Pelk");
                Anim = true;
                }
            if (Rand == 4 && !Anim) {
                this.animSprite.Play("E1_Look");
                Anim = true;
                }
            if (!animSprite.isPlaying()) Anim = false;
            }

        public virtual IEnumerator TimeBack()
        {
            yield return new WaitForSeconds(1);
            GameControler.TimeBonusShow = false;
            yield break;
            }

        public virtual IEnumerator Enemy_Push()
        {
            this.Push = true;
            this.animSprite.Play("E1_Push");
            while (this.animSprite.isPlaying()) yield return null;
            this.Push = false;
            yield break;
            }

        /// <summary>
        /// Die and the counter change first, so later hits are ignored. The 1.5× enlargement and
        /// disabled collider last through the death animation, and then the object is destroyed.
        /// </summary>
        public virtual IEnumerator Enemy_Die()
        {
            this.Die = true;
            GameControler.Enemys--;
            this.animSprite.Play("E1_Die");
            this.transform.localScale = (this.transform.localScale * 1.5f);
            this.GetComponent<Collider>().enabled = false;
            while (this.animSprite.isPlaying()) yield return null;
            UnityEngine.Object.Destroy(this.gameObject);
            yield break;
            }

        public virtual void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag == "Trigger") {
                StartCoroutine(Enemy_Push());
                this.ContactGravity = 10;
                }
            }

        public virtual void OnCollisionEnter(Collision collision)
        {
            if ((collision.gameObject.tag == "DamWall")) {
                if ((!Die)) StartCoroutine(Enemy_Die());
                }
            if (collision.gameObject.tag == "baloon") {
                // A balloon kill needs an upward speed above 2. It adds 100 to Score directly and
                // also requests the popup and a coin.
                if (this.GetComponent<Rigidbody>().velocity.y > 2) {
                    if (!Die) {
						Sound_Player.SendMessage("Enemy1DieSnd");
						GameControler.Score = (GameControler.Score + 100);
						Game_Controler.SendMessage("Show_Score", new Vector3(this.transform.position.x, this.transform.position.y, (this.transform.position.z - 5)));
						Game_Controler.SendMessage("CoinCreator", new Vector3(this.transform.position.x, this.transform.position.y, -1.212721f));
						StartCoroutine(Enemy_Die());
                        }
                    }
                }
            if (collision.gameObject.tag == "Flower") {
                if (!Die) {
                    Sound_Player.SendMessage("Enemy1GrundedSnd");
                    // Reaching the "Flower" raises Health and removes the enemy, with no negative
                    // score popup.
                    GameControler.Health = (GameControler.Health + 1);
                    StartCoroutine(Enemy_Die());
                    }
                }
            if (collision.gameObject.tag == "Damager") {
                if (!Die) {
                    Sound_Player.SendMessage("Enemy1DieSnd");
                    StartCoroutine(Enemy_Die());
                    }
                }
            }

        /// <summary>
        /// While overlapping a "baloon" trigger, the enemy is pulled toward it with force
        /// ContactGravity: 1.8, or 10 after a "Trigger" contact.
        /// </summary>
        public virtual void OnTriggerStay(Collider other)
        {
            if (other.gameObject.tag == "baloon") {
                var direction = other.transform.position - this.transform.position; this.GetComponent<Rigidbody>().AddForceAtPosition(direction.normalized*ContactGravity, this.transform.position);
                }
            }

		public virtual void Main()
        {
            // Caches the sprite component that all animation calls here use.
            animSprite = (tk2dAnimatedSprite)GetComponent(typeof(tk2dAnimatedSprite));
            }
	}
