/*
 * In survival mode, a Player entering the trigger untags this object; one second later SetTag tags
 * it "Hendone", whatever its tag was before.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TriggerTuch : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider other)
	{
		if (GameControler.Survival && other.gameObject.tag == "Player")
		{
			gameObject.tag = "Untagged";
			StartCoroutine(SetTag());
		}
	}

	public virtual IEnumerator SetTag()
	{
		yield return new WaitForSeconds(1f);
		gameObject.tag = "Hendone";
	}

	public virtual void Main()
	{
	}
}
