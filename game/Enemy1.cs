/*
 * Drives one falling enemy: Update applies a steady force, caps its speed, culls it late in a wave
 * and picks idle animations, while the collision and trigger callbacks decide when it dies. Every
 * kill path goes through Enemy_Die, which sets Die first, so the !Die checks stop a second call
 * from decrementing the shared GameControler.Enemys again. Start adds one to that counter, and
 * Update reads it to decide when leftover enemies are removed. SpeedFallOff, AddScale, AddForces
 * and FastKillOff only take effect when something calls or starts them.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

[Serializable]
public class Enemy1 : MonoBehaviour
{
    public tk2dAnimatedSprite animSprite;

    /// <summary>
    /// Minimum upward velocity that a hit from a "baloon" object must exceed to kill this enemy in
    /// OnCollisionEnter.
    /// </summary>
    public float ImpactForce = 1.85f;
    private bool Anim = false;
    /// <summary>
    /// Animation choice from 0 to 4, redrawn only while Anim is false.
    /// </summary>
    private int Rand = 1;
    private bool Push = false;
    private bool Die = false;
    private float Force_Y = -0.1f;
    private float Force_X;
    private GameObject Game_Controler;
    private GameObject Sound_Player;
    /// <summary>
    /// Multiplier on the pull toward "EnemyGravity" triggers; it is raised to 10 once a "Trigger"
    /// is touched.
    /// </summary>
    private float ContactGravity = 1.8f;
    private bool FastDie = true;
    /// <summary>
    /// Negative speed cap that Update applies to downward motion and to horizontal motion in both
    /// directions, using its absolute value for rightward motion.
    /// </summary>
    private float MaxSpeed = -3;
    private float FallOfVel;

    // Use this for initialization
    public virtual void Start()
    {
        GameControler.Enemys = (GameControler.Enemys + 1);
        Game_Controler = GameObject.Find("GameControler");
        Sound_Player = GameObject.Find("SoundPlayer");
    }

    /// <summary>
    /// After waiting, each frame pulls x velocity a fraction deltaTime toward zero and lowers y by
    /// 0.005, until x is within ±0.05; then y is halved once. For example, x = 1.0 at deltaTime
    /// 0.02 becomes 0.98 on the next frame.
    /// </summary>
    public virtual IEnumerator SpeedFallOff(float wait)
    {
        yield return new WaitForSeconds(wait);
        while (this.GetComponent<Rigidbody>().velocity.x > .05f || this.GetComponent<Rigidbody>().velocity.x < -.05f) {
            this.GetComponent<Rigidbody>().velocity = new Vector3(Mathf.Lerp(this.GetComponent<Rigidbody>().velocity.x, 0, Time.deltaTime), this.GetComponent<Rigidbody>().velocity.y, this.GetComponent<Rigidbody>().velocity.z);
            this.GetComponent<Rigidbody>().velocity = new Vector3(this.GetComponent<Rigidbody>().velocity.x, (this.GetComponent<Rigidbody>().velocity.y-.005f), this.GetComponent<Rigidbody>().velocity.z);
            yield return null;
        }
        this.GetComponent<Rigidbody>().velocity = new Vector3(this.GetComponent<Rigidbody>().velocity.x, this.GetComponent<Rigidbody>().velocity.y /		2, this.GetComponent<Rigidbody>().velocity.z);
        yield break;
        }

    /// <summary>
    /// Scale.x is the step added to both x and y scale each frame, and Scale.y is the target x
    /// scale. Starting at 1 with (0.1, 1.5), growth stops after about five frames.
    /// </summary>
    public virtual IEnumerator AddScale(Vector2 Scale)
    {
        while (this.transform.localScale.x < Scale.y) {
            this.transform.localScale = new Vector3((this.transform.localScale.x + Scale.x), this.transform.localScale.y, this.transform.localScale.z);
            this.transform.localScale = new Vector3(this.transform.localScale.x, (this.transform.localScale.y + Scale.x), this.transform.localScale.z);
            yield return null;
            }
        yield break;
        }
		
	public virtual void AddSin(Vector3 Sin)
    {
        }

    /// <summary>
    /// x and y become the constant force that Update adds every frame, and z becomes MaxSpeed,
    /// which should be negative for the clamps to work.
    /// </summary>
    public virtual void AddForces(Vector3 Gravity)
    {
        Force_X = Gravity.x;
        Force_Y = Gravity.y;
        MaxSpeed = Gravity.z;
        }
        
    public virtual void FastKillOff()
    {
        FastDie = false;
        }

    // Update is called once per frame
    public virtual void Update()
    {
        // Paused game: skip all physics nudges and animation picks.
        if (Time.timeScale == 0) return;
        // While the flag stays set, each frame quarters the velocity and starts another TimeBack,
        // and the first one to finish clears the flag.
        if (GameControler.TimeBonusShow) {
            this.GetComponent<Rigidbody>().velocity = this.GetComponent<Rigidbody>().velocity / 4;
            StartCoroutine(TimeBack());
            }
        this.GetComponent<Rigidbody>().angularVelocity = this.GetComponent<Rigidbody>().angularVelocity / 1.5f;
        this.GetComponent<Rigidbody>().AddForce(new Vector3(Force_X, Force_Y, 0));
        // With MaxSpeed -3, a fall at -4 is reset to -2.9, just inside the cap.
        if (this.GetComponent<Rigidbody>().velocity.y < MaxSpeed) {
            this.GetComponent<Rigidbody>().velocity = new Vector3(this.GetComponent<Rigidbody>().velocity.x, (MaxSpeed + .1f), this.GetComponent<Rigidbody>().velocity.z);
            }
        if (this.GetComponent<Rigidbody>().velocity.x < 0) {
            if (this.GetComponent<Rigidbody>().velocity.x < MaxSpeed) {
                this.GetComponent<Rigidbody>().velocity = new Vector3((MaxSpeed + .1f), this.GetComponent<Rigidbody>().velocity.y, this.GetComponent<Rigidbody>().velocity.z);
                }
            }
        // The rightward cap mirrors the leftward one, so with MaxSpeed -3 an x velocity of 4
        // becomes 2.9.
        if (this.GetComponent<Rigidbody>().velocity.x > 0) {
            if (this.GetComponent<Rigidbody>().velocity.x > Mathf.Abs(MaxSpeed)) {
                this.GetComponent<Rigidbody>().velocity = new Vector3((Mathf.Abs(MaxSpeed) - .1f), this.GetComponent<Rigidbody>().velocity.y, this.GetComponent<Rigidbody>().velocity.z);
                }
            }
        // Late in a wave (six or fewer counted, generation finished), off-screen enemies above y
        // 3.5 are removed. At three or fewer, every remaining enemy dies. Enemy_Die removes an
        // invisible enemy at once, without an animation.
        if (GameControler.Enemys <= 6 && GameControler.GeneratFinal) {
            if (!this.GetComponent<Renderer>().isVisible) {
                if (this.transform.position.y > 3.5f) {
                    if (!Die) StartCoroutine(Enemy_Die());
                    }
                }
            if (GameControler.Enemys <= 3 && !Die) {
                StartCoroutine(Enemy_Die());
                }
            }
        // Off-screen, dying or pushed enemies keep their current animation.
        if (this.GetComponent<Renderer>().isVisible) {
            if (Die) return;
            if (Push) return;
            // Range(0, 5) gives 0 to 4, so idle plays three times in five, and Pelk and Look once
            // each. Anim holds the choice until the sprite stops playing.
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
    /// Both branches set Die and decrement the counter before anything else so the guards elsewhere
    /// see it at once. A visible enemy disables its collider, plays the death animation and is
    /// destroyed when it ends. An invisible one is destroyed immediately.
    /// </summary>
    public virtual IEnumerator Enemy_Die()
    {
        if (!this.GetComponent<Renderer>().isVisible) {
            this.Die = true;
            GameControler.Enemys--;
            UnityEngine.Object.Destroy(this.gameObject);
            yield break;
        }
        else {
            this.Die = true;
            this.GetComponent<Collider>().enabled = false;
            GameControler.Enemys--;
            this.animSprite.Play("E1_Die");
            while (this.animSprite.isPlaying()) yield return null;
            UnityEngine.Object.Destroy(this.gameObject);
            yield break;
        }
    }

    /// <summary>
    /// A "Trigger" contact plays the push animation, which freezes the idle picks, and raises the
    /// later pull from 2.7 to 15.
    /// </summary>
    public virtual void OnTriggerEnter(Collider other)
    {
        if (Die) return;
        if (other.gameObject.tag == "Trigger") {
            StartCoroutine(Enemy_Push());
            this.ContactGravity = 10;
        }
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        if ((collision.gameObject.tag == "DamWall")) {
            if (!Die) StartCoroutine(Enemy_Die());
            }
        if (collision.gameObject.tag == "baloon") {
            // Only a strong enough upward hit from a balloon kills the enemy. The kill sends a
            // score popup 5 units toward the camera and spawns a coin at a fixed depth.
            if (this.GetComponent<Rigidbody>().velocity.y > ImpactForce) {
                if (!Die) {
                    if (this.GetComponent<Renderer>().isVisible)Sound_Player.SendMessage("Enemy1DieSnd");
                    Game_Controler.SendMessage("Show_Score", new Vector3(this.transform.position.x, this.transform.position.y, (this.transform.position.z - 5)));
                    Game_Controler.SendMessage("CoinCreator", new Vector3(this.transform.position.x, this.transform.position.y, -1.212721f));
                    StartCoroutine(Enemy_Die());
                    }
                }
            }
        // Untagged objects on layer 8 kill the same way, but with a fixed upward threshold of 2
        // instead of ImpactForce.
        if (collision.gameObject.tag == "Untagged" && collision.gameObject.layer == 8) {
            if (this.GetComponent<Rigidbody>().velocity.y > 2) {
                if (!Die) {
                    if (this.GetComponent<Renderer>().isVisible)Sound_Player.SendMessage("Enemy1DieSnd");
                    Game_Controler.SendMessage("Show_Score", new Vector3(this.transform.position.x, this.transform.position.y, (this.transform.position.z - 5)));
                    Game_Controler.SendMessage("CoinCreator", new Vector3(this.transform.position.x, this.transform.position.y, -1.212721f));
                    StartCoroutine(Enemy_Die());
                    }
                }
            }
        if (collision.gameObject.tag == "Flower") {
            if (!Die) {
                // The louder sound and effect are chosen when Health is 2 before the increment
                // below. Reaching the "Flower" raises Health and shows a negative score.
                if ((GameControler.Health == 2)) {
                    Sound_Player.SendMessage("Enemy1GrundedSnd2");
                    Sound_Player.SendMessage("EnemyGrundedFXBig", this.transform.position);
                    }
                else {
                    Sound_Player.SendMessage("Enemy1GrundedSnd");
                    Sound_Player.SendMessage("EnemyGrundedFX", this.transform.position);
                    }
                Game_Controler.SendMessage("Show_Score_Negativ", new Vector3(this.transform.position.x, this.transform.position.y, (this.transform.position.z - 5)));
                GameControler.Health = (GameControler.Health + 1);
                StartCoroutine(Enemy_Die());
                }
            }
        if (collision.gameObject.tag == "Damager" || collision.gameObject.tag == "Pig") {
            if (!Die) {
                if (this.GetComponent<Renderer>().isVisible)Sound_Player.SendMessage("Enemy1DieSnd");
                StartCoroutine(Enemy_Die());
                }
            }
        }

    /// <summary>
    /// Stay events repeat every physics step. Inside an "EnemyGravity" trigger, a force of 1.5 ×
    /// ContactGravity pulls the enemy toward that object's centre.
    /// </summary>
    public virtual void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "EnemyGravity") {
            var direction = other.transform.position - this.transform.position; this.GetComponent<Rigidbody>().AddForceAtPosition(direction.normalized*1.5f*ContactGravity, this.transform.position);
            }
        if (other.gameObject.tag == "DamAreaE") {
            if (!Die) {
                if (this.GetComponent<Renderer>().isVisible)Sound_Player.SendMessage("Enemy1DieSnd");
                StartCoroutine(Enemy_Die());
                }
            }
        if (other.gameObject.tag == "DamAllEnemy") {
            if (!Die) {
                if (this.GetComponent<Renderer>().isVisible)Sound_Player.SendMessage("Enemy1DieSnd");
                StartCoroutine(Enemy_Die());
                }
            }
    }

		public virtual void Main()
{
    // Caches the sprite component that every animation call in this class goes through.
    animSprite = (tk2dAnimatedSprite)GetComponent(typeof(tk2dAnimatedSprite));
    }
}
