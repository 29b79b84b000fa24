/*
 * Go makes the object's particle emitter emit one burst.
 */
using UnityEngine;
using System.Collections;

public class NewRecordFX : MonoBehaviour {
	
	void Go () {
		GetComponent<ParticleEmitter>().Emit();
	}
}
