/*
 * While a collider tagged Tag stays inside this trigger, its Rigidbody receives PushForce each
 * physics step; SetForce replaces only the vertical part.
 */
using System;
using UnityEngine;

[Serializable]
public class Pusher_Tag : MonoBehaviour
{
	public string Tag;

	public Vector3 PushForce;

	public Pusher_Tag()
	{
		Tag = string.Empty;
	}

	public virtual void Start()
	{
	}

	public virtual void OnTriggerStay(Collider other)
	{
		if (other.gameObject.tag == Tag)
		{
			other.GetComponent<Rigidbody>().AddForce(PushForce);
		}
	}

	public virtual void SetForce(float Force)
	{
		PushForce.y = Force;
	}

	public virtual void Main()
	{
	}
}
