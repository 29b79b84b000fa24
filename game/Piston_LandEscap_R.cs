/*
 * Moves the object back and forth along x between MinX and MaxX as a timed piston, with sounds,
 * smoke and triggers tied to each end. Update eases it toward the target end with SmoothDamp. On
 * arrival it starts ChangeMove, or ChangeMoveUTD when UpToDown swaps the directions, and that
 * coroutine waits before flipping Signal to send it back. Trigger and EnemyTrigger are off from
 * the MaxX contact until the stroke leaves MinX again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Piston_LandEscap_R : MonoBehaviour
{
	public float MinX;

	public float MaxX;

	public float Speed;

	public float UpDownSpeed;

	public float Wait;

	public float WaitDown;

	public Transform Trigger;

	public Transform EnemyTrigger;

	/// <summary>
	/// Stroke state: 1 and 0 select the end being approached, and which end depends on UpToDown. 10
	/// and 11 mean parked at MaxX or MinX while a coroutine waits, so the arrival checks cannot
	/// fire again.
	/// </summary>
	private int Signal;

	/// <summary>
	/// Only x and y are used, as separate SmoothDamp velocity slots for the MinX and MaxX
	/// approaches.
	/// </summary>
	private Vector3 velocity;

	public AudioClip PistonUp_Audio;

	public AudioClip PistonDown_Audio;

	public AudioClip PistonContact_Audio;

	public AudioClip PistonSteam_Audio;

	public bool UpToDown;

	/// <summary>
	/// Ten times the SmoothDamp smoothing time. It shrinks each frame, so the motion speeds up
	/// during a stroke; it starts at 0.
	/// </summary>
	private float FakeSpeed;

	public GameObject Smoke;

	public Transform SmokePlace;

	public Piston_LandEscap_R()
	{
		Speed = 7f;
		UpDownSpeed = 12f;
		Wait = 1f;
		WaitDown = 2f;
		Signal = 1;
	}

	public virtual void Start()
	{
		GetComponent<AudioSource>().PlayOneShot(PistonUp_Audio);
	}

	public virtual void Update()
	{
		if (!UpToDown)
		{
			// The 0.1 margin is needed because SmoothDamp closes on its target gradually.
			if (transform.position.x <= MinX + 0.1f && Signal == 0)
			{
				Signal = 11;
				StartCoroutine(ChangeMove());
				FakeSpeed = Speed;
			}
			if (transform.position.x >= MaxX - 0.1f && Signal == 1)
			{
				GetComponent<AudioSource>().PlayOneShot(PistonContact_Audio);
				Signal = 10;
				StartCoroutine(ChangeMove());
				Trigger.GetComponent<Collider>().enabled = false;
				EnemyTrigger.GetComponent<Collider>().enabled = false;
				FakeSpeed = UpDownSpeed;
			}
			if (Signal == 0)
			{
				// Leaving MaxX, FakeSpeed starts at UpDownSpeed 12 and loses 0.25 a frame down to
				// 2, so the smoothing time falls from 1.2 to 0.2 seconds over 40 frames.
				if (FakeSpeed > 2f)
				{
					FakeSpeed -= 0.25f;
				}
				float x = Mathf.SmoothDamp(transform.position.x, MinX, ref velocity.x, FakeSpeed / 10f);
				Vector3 position = transform.position;
				position.x = x;
				transform.position = position;
			}
			if (Signal == 1)
			{
				// Leaving MinX, FakeSpeed starts at Speed 7 and loses 0.35 a frame while it is
				// above 0.5. It ends near 0.35 after 19 frames, a smoothing time of about 0.035
				// seconds.
				if (FakeSpeed > 0.5f)
				{
					FakeSpeed -= 0.35f;
				}
				float x2 = Mathf.SmoothDamp(transform.position.x, MaxX, ref velocity.y, FakeSpeed / 10f);
				Vector3 position2 = transform.position;
				position2.x = x2;
				transform.position = position2;
			}
		}
		else
		{
			// Mirror of the branch above with the Signal meanings swapped: here 1 heads to MinX
			// and 0 heads to MaxX, matching ChangeMoveUTD.
			if (transform.position.x <= MinX + 0.1f && Signal == 1)
			{
				Signal = 11;
				StartCoroutine(ChangeMoveUTD());
				FakeSpeed = Speed;
			}
			if (transform.position.x >= MaxX - 0.1f && Signal == 0)
			{
				GetComponent<AudioSource>().PlayOneShot(PistonContact_Audio);
				Signal = 10;
				StartCoroutine(ChangeMoveUTD());
				Trigger.GetComponent<Collider>().enabled = false;
				EnemyTrigger.GetComponent<Collider>().enabled = false;
				FakeSpeed = UpDownSpeed;
			}
			if (Signal == 1)
			{
				if (FakeSpeed > 2f)
				{
					FakeSpeed -= 0.25f;
				}
				float x3 = Mathf.SmoothDamp(transform.position.x, MinX, ref velocity.x, FakeSpeed / 10f);
				Vector3 position3 = transform.position;
				position3.x = x3;
				transform.position = position3;
			}
			if (Signal == 0)
			{
				if (FakeSpeed > 0.5f)
				{
					FakeSpeed -= 0.35f;
				}
				float x4 = Mathf.SmoothDamp(transform.position.x, MaxX, ref velocity.y, FakeSpeed / 10f);
				Vector3 position4 = transform.position;
				position4.x = x4;
				transform.position = position4;
			}
		}
	}

	/// <summary>
	/// Runs once per arrival; Signal 10 means MaxX was reached, and any other value means MinX.
	/// </summary>
	public virtual IEnumerator ChangeMove()
	{
		if (Signal == 10)
		{
			yield return new WaitForSeconds(0.03f);
			// Four 0.05 nudges, two back and two forward, shake the piston in place for about 0.1
			// seconds and leave x where it was.
			float x = transform.position.x - 0.05f;
			Vector3 position = transform.position;
			position.x = x;
			transform.position = position;
			yield return new WaitForSeconds(0.02f);
			float x2 = transform.position.x - 0.05f;
			Vector3 position2 = transform.position;
			position2.x = x2;
			transform.position = position2;
			yield return new WaitForSeconds(0.03f);
			float x3 = transform.position.x + 0.05f;
			Vector3 position3 = transform.position;
			position3.x = x3;
			transform.position = position3;
			yield return new WaitForSeconds(0.02f);
			float x4 = transform.position.x + 0.05f;
			Vector3 position4 = transform.position;
			position4.x = x4;
			transform.position = position4;
			yield return new WaitForSeconds(WaitDown);
			Signal = 0;
			GetComponent<AudioSource>().PlayOneShot(PistonDown_Audio);
		}
		else
		{
			// With the default Wait of 1, the steam and smoke come 0.5 seconds after arrival, and
			// the stroke toward MaxX starts 0.7 seconds later.
			yield return new WaitForSeconds(Wait - 0.5f);
			GetComponent<AudioSource>().PlayOneShot(PistonSteam_Audio);
			UnityEngine.Object.Instantiate(Smoke, SmokePlace.position, SmokePlace.rotation);
			yield return new WaitForSeconds(0.7f);
			Signal = 1;
			Trigger.GetComponent<Collider>().enabled = true;
			EnemyTrigger.GetComponent<Collider>().enabled = true;
			GetComponent<AudioSource>().PlayOneShot(PistonUp_Audio);
		}
	}

	/// <summary>
	/// Same sequence as ChangeMove, but the Signal values it sets are swapped to suit the UpToDown
	/// branch of Update.
	/// </summary>
	public virtual IEnumerator ChangeMoveUTD()
	{
		if (Signal == 10)
		{
			yield return new WaitForSeconds(0.03f);
			float x = transform.position.x - 0.05f;
			Vector3 position = transform.position;
			position.x = x;
			transform.position = position;
			yield return new WaitForSeconds(0.02f);
			float x2 = transform.position.x - 0.05f;
			Vector3 position2 = transform.position;
			position2.x = x2;
			transform.position = position2;
			yield return new WaitForSeconds(0.03f);
			float x3 = transform.position.x + 0.05f;
			Vector3 position3 = transform.position;
			position3.x = x3;
			transform.position = position3;
			yield return new WaitForSeconds(0.02f);
			float x4 = transform.position.x + 0.05f;
			Vector3 position4 = transform.position;
			position4.x = x4;
			transform.position = position4;
			yield return new WaitForSeconds(WaitDown);
			Signal = 1;
			GetComponent<AudioSource>().PlayOneShot(PistonDown_Audio);
		}
		else
		{
			yield return new WaitForSeconds(Wait - 0.5f);
			GetComponent<AudioSource>().PlayOneShot(PistonSteam_Audio);
			UnityEngine.Object.Instantiate(Smoke, SmokePlace.position, SmokePlace.rotation);
			yield return new WaitForSeconds(0.7f);
			Signal = 0;
			Trigger.GetComponent<Collider>().enabled = true;
			EnemyTrigger.GetComponent<Collider>().enabled = true;
			GetComponent<AudioSource>().PlayOneShot(PistonUp_Audio);
		}
	}

	/// <summary>
	/// Disables only Trigger. Both triggers are enabled again when the next stroke leaves MinX.
	/// </summary>
	public virtual void TriggerOff()
	{
		Trigger.GetComponent<Collider>().enabled = false;
	}

	public virtual void Main()
	{
	}
}
