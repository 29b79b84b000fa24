/*
 * Spawns a random prefab from Enemys every Wait seconds, at a random x offset between MinX and
 * MaxX, pushed down by Push. Generators tagged Generator_S spawn while GameControler.Enemys is
 * under SurvivalControler.MaxNumberGenrate. Others spend Number, and outside survival the last one
 * to reach zero sets GameControler.GeneratFinal. StopGenerate pauses spawning for the given
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class Generator : MonoBehaviour {
	
	public GameObject[] Enemys;
	public int Number;
	public float Wait = 2;
	public float MinX;
	public float MaxX;
	public float Push;
	
	private float Timer;
	private float Hold;
	
	/// <summary>
	/// Hold counts down before the timer runs again. Timer restarts from 0 rather than Timer -
	/// Wait, so the part of the last frame past Wait is dropped.
	/// </summary>
	void Update () {
		if(Hold > 0)
		{
			Hold -= Time.deltaTime;
			return;
		}
		Timer += Time.deltaTime;
		if(Timer < Wait)
			return;
		Timer = 0;
		if(gameObject.tag == "Generator_S")
		{
			if(GameControler.Enemys < SurvivalControler.MaxNumberGenrate)
				Create();
		}
		else if(Number > 0)
		{
			Number--;
			Create();
			if(!GameControler.Survival && Number == 0)
				StartCoroutine(Final());
		}
	}
	
	// One frame later, so the last enemy's Start has counted it in GameControler.Enemys.
	IEnumerator Final () {
		yield return null;
		foreach(Generator G in (Generator[])FindObjectsOfType(typeof(Generator)))
			if(G.Number > 0)
				yield break;
		GameControler.GeneratFinal = true;
	}
	
	public void Create () {
		GameObject Enemy = (GameObject)Instantiate(Enemys[Random.Range(0, Enemys.Length)], transform.position + new Vector3(Random.Range(MinX, MaxX), 0, 0), Quaternion.identity);
		Enemy.GetComponent<Rigidbody>().AddForce(0, -Push, 0);
	}
	
	public void GenerateEnable (int N) {
		Number += N;
	}
	
	public void GenerateDisable () {
		Number = 0;
	}
	
	/// <summary>
	/// x goes to MaxX and y to MinX, in that order; z sets Push and w sets Wait.
	/// </summary>
	public void SetOption (Vector4 O) {
		MaxX = O.x;
		MinX = O.y;
		Push = O.z;
		Wait = O.w;
	}
	
	public void StopGenerate (int Seconds) {
		Hold = Seconds;
	}
}
