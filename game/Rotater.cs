/*
 * Spins the object every frame by the three rates times deltaTime, so the rates are degrees per
 * second in local space.
 */
using System;
using UnityEngine;

[Serializable]
public class Rotater : MonoBehaviour
{
	public float X_Rotate;

	public float Y_Rotate;

	public float Z_Rotate;

	public virtual void Update()
	{
		transform.Rotate(new Vector3(X_Rotate, Y_Rotate, Z_Rotate) * Time.deltaTime, Space.Self);
	}

	public virtual void Main()
	{
	}
}
