/*
 * Each method plays one clip or spawns one landing effect. PlayOneShot lets several clips overlap
 * on the object's one AudioSource.
 */
using UnityEngine;
using System.Collections;

public class SoundPlayer : MonoBehaviour {
	
	public AudioClip Enemy1Die_Audio;
	public AudioClip Enemy1Grunded_Audio;
	public AudioClip Enemy1Grunded2_Audio;
	public AudioClip Time_Audio;
	public AudioClip Turbo_Audio;
	public GameObject GrundedFX;
	public GameObject GrundedFXBig;
	
	void Enemy1DieSnd () {
		GetComponent<AudioSource>().PlayOneShot(Enemy1Die_Audio);
	}
	
	void Enemy1GrundedSnd () {
		GetComponent<AudioSource>().PlayOneShot(Enemy1Grunded_Audio);
	}
	
	void Enemy1GrundedSnd2 () {
		GetComponent<AudioSource>().PlayOneShot(Enemy1Grunded2_Audio);
	}
	
	void TimeSnd () {
		GetComponent<AudioSource>().PlayOneShot(Time_Audio);
	}
	
	void TurboSnd () {
		GetComponent<AudioSource>().PlayOneShot(Turbo_Audio);
	}
	
	/// <summary>
	/// Spawns a copy of the effect template at Pos, with no rotation. Scenes.Level sets GrundedFX
	/// and GrundedFXBig, and nothing here destroys the copies.
	/// </summary>
	void EnemyGrundedFX (Vector3 Pos) {
		Instantiate(GrundedFX, Pos, Quaternion.identity);
	}
	
	void EnemyGrundedFXBig (Vector3 Pos) {
		Instantiate(GrundedFXBig, Pos, Quaternion.identity);
	}
}
