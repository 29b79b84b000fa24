/*
 * A pickup that hangs still until told to fall. On touching the player, it sends its Message to
 * GameControler and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Bonus : MonoBehaviour {
	
	public string Message = "ExtraHeart";
	
	private Vector2 Force;
	private bool Hang = true;
	
	void AddForces (Vector2 Gravity) {
		Force = Gravity;
	}
	
	/// <summary>
	/// Option.y is the hang time in seconds and Option.x the falling speed. Gravity is switched off
	/// first, so after release only Force from AddForces, added each Update, changes the fall.
	/// </summary>
	IEnumerator AddOption (Vector3 Option) {
		GetComponent<Rigidbody>().useGravity = false;
		yield return new WaitForSeconds(Option.y);
		Hang = false;
		GetComponent<Rigidbody>().velocity = new Vector3(0, -Option.x, 0);
	}
	
	void Update () {
		if(Hang)
			GetComponent<Rigidbody>().velocity = Vector3.zero;
		else
			GetComponent<Rigidbody>().AddForce(Force.x, Force.y, 0);
	}
	
	// The bonus's collider is a trigger.
	void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "Player")
		{
			GameObject.Find("GameControler").SendMessage(Message);
			Destroy(gameObject);
		}
	}
}
