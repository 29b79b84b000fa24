/*
 * Come shows the object and enables its collider for ShowTime seconds, then hides it and takes one
 * from GameControler.BonusFriend.
 */
using UnityEngine;
using System.Collections;

public class Friend : MonoBehaviour {
	
	public float ShowTime = 10;
	
	IEnumerator Come () {
		GetComponent<Renderer>().enabled = true;
		GetComponent<Collider>().enabled = true;
		yield return new WaitForSeconds(ShowTime);
		GetComponent<Renderer>().enabled = false;
		GetComponent<Collider>().enabled = false;
		GameControler.BonusFriend--;
	}
}
