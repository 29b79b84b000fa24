/*
 * Runs a survival round. Each frame it compares the score with rising thresholds to drop heart,
 * sucker and shield bonuses, and compares the time since Start with schedules to spawn enemy bomb
 * prefabs and to enable the small-enemy generator. Each bonus drop also runs ScoreEffect to flash
 * the score text. Each call to Medals awards the next medal in a fixed order, which MedalShow
 * animates and SmallMedalShow reflects in the small icons. The StartFaz methods set the static
 * phase value Faz and reconfigure the big-enemy generator, and Start must run before Update
 * because it captures the thresholds, the start time and the scene objects found by name.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SurvivalControler : MonoBehaviour
{
	/// <summary>
	/// Whole seconds of Time.time taken in Start; every time schedule in Update is an offset from
	/// this value.
	/// </summary>
	private int FirstLevelTime;

	/// <summary>
	/// Becomes true after NextLevel has been sent, so Medals sends it only on its first call.
	/// </summary>
	private bool NextLevelAvailable;

	/// <summary>
	/// Each of these six flags becomes true once its medal has been shown; Medals awards the first
	/// medal whose flag is still false.
	/// </summary>
	private bool BronzeMedalAvailable;

	private bool SilverMedalAvailable;

	private bool GoldMedalAvailable;

	private bool Gold2MedalAvailable;

	private bool Gold3MedalAvailable;

	private bool PlatinMedalAvailable;

	private GameObject BronzeMedal;

	private GameObject SilverMedal;

	private GameObject GoldMedal;

	private GameObject Gold2Medal;

	private GameObject Gold3Medal;

	private GameObject PlatinMedal;

	public Transform GeneratorPosation_H;

	public Transform GeneratorPosation_M;

	public Transform GeneratorPosation_S;

	public Transform GeneratorPosation_B;

	public GameObject BonusHeart;

	public GameObject BonusSucker;

	public GameObject BonusShield;

	public GameObject EnemyBomb;

	public GameObject EnemyBomb_StartFaz3;

	public GameObject EnemyBomb_StartFaz4;

	public GameObject EnemyBomb_StartFaz5;

	public GameObject EnemyBomb_StartFaz6;

	public GameObject EnemyBomb_StartFaz7;

	public bool Heart = true;

	public bool Sucker = true;

	public bool Shield = true;

	public bool Bomb = true;

	/// <summary>
	/// Score step between heart drops; Start copies it into HeartScoreBase, which holds the next
	/// threshold.
	/// </summary>
	public int HeartScoreRange = 18000;

	public int ShieldScoreRange = 11000;

	public int SukerScoreRange = 20000;

	/// <summary>
	/// Seconds after Start at which each one-off bomb appears; after firing, 90000 is added so the
	/// check does not pass again in any normal session.
	/// </summary>
	public int BronzBombTime = 150;

	public int SilverBombTime = 330;

	public int GoldBombTme = 510;

	public int Gold2BombTime = 690;

	public int Gold3BombTime = 870;

	/// <summary>
	/// Set in Start to Gold3BombTime + 180, so with the defaults the seventh-phase bomb comes at
	/// 870 + 180 = 1050 seconds.
	/// </summary>
	private int Faz7Time;

	/// <summary>
	/// First time of the repeating bomb; later ones follow every BombTimeRange seconds, e.g. 1230,
	/// 1410, 1590 with the defaults.
	/// </summary>
	public int BombTime = 1230;

	public int BombTimeRange = 180;

	public GameObject EnemyBigGenerator;

	/// <summary>
	/// First time the generator is enabled; WaveTimeRepeat is added each time, giving 240, 540, 840
	/// with the defaults.
	/// </summary>
	public int WaveTime = 240;

	public int WaveTimeRepeat = 300;

	private GameObject GenerateTimer;

	private GameObject GenerateBigTimer;

	private int HeartScoreBase;

	private int SukerScoreBase;

	private int ShieldScoreBase;

	private int BombTimeBase;

	private int minutes;

	private int seconds;

	private int fraction;

	[NonSerialized]
	public static int MaxNumberGenrate = 170;

	public int MaxGenrate = 170;

	[NonSerialized]
	public static int Faz = 1;

	private GUIText MyScore;

	private Vector3 MyScoreScale;

	public GUITexture[] SmallMedal;

	public Vector2 BonusGravity = new Vector2(0f, 0f);

	public float BonusWait;

	/// <summary>
	/// Spread of spawn points: x varies by up to plus or minus BonusRange and y by 0 to BonusRange
	/// above the generator position.
	/// </summary>
	public float BonusRange = 1f;

	public virtual void Start()
	{
		HeartScoreBase = HeartScoreRange;
		SukerScoreBase = SukerScoreRange;
		ShieldScoreBase = ShieldScoreRange;
		BombTimeBase = BombTime;
		MaxNumberGenrate = MaxGenrate;
		GenerateTimer = GameObject.Find("GeneraterTimer");
		GenerateBigTimer = GameObject.Find("GeneraterBigTimer");
		// The cast drops the fraction, so with Time.time at 12.7 the 150-second bomb fires at 162,
		// only 149.3 seconds after Start.
		FirstLevelTime = (int)Time.time;
		Faz = 1;
		// Must read Gold3BombTime here, before Update adds 90000 to it.
		Faz7Time = Gold3BombTime + 180;
		BronzeMedal = GameObject.Find("BronzeMedal");
		SilverMedal = GameObject.Find("SilverMedal");
		GoldMedal = GameObject.Find("GoldMedal");
		Gold2Medal = GameObject.Find("2GoldMedal");
		Gold3Medal = GameObject.Find("3GoldMedal");
		PlatinMedal = GameObject.Find("PlatinMedal");
		minutes = 0;
		seconds = 0;
		GameObject.Find("Time").GetComponent<GUIText>().text = "0";
		MyScore = GameObject.Find("Score").GetComponent<GUIText>();
		// Kept so ScoreEffect can put the score text back to its original size.
		MyScoreScale = MyScore.transform.localScale;
	}

	public virtual void Update()
	{
		// The threshold grows by one step per drop, so a score that jumps across several steps
		// gives one drop per frame until the threshold passes it: score 40000 against 18000 drops
		// at 18000 and then at 36000.
		if (GameControler.Score > HeartScoreBase && Heart)
		{
			HeartScoreBase += HeartScoreRange;
			// The threshold advances even when the heart is not spawned, so a skipped drop is not
			// retried.
			if (GameControler.Health > -1)
			{
				Create(BonusHeart, GeneratorPosation_H.position);
				StartCoroutine(ScoreEffect());
			}
		}
		if (GameControler.Score > SukerScoreBase && Sucker)
		{
			SukerScoreBase += SukerScoreRange;
			// A sucker drops only while GameControler.BonusSucker is below 1.
			if (GameControler.BonusSucker < 1)
			{
				Create(BonusSucker, GeneratorPosation_M.position);
				StartCoroutine(ScoreEffect());
			}
		}
		if (GameControler.Score > ShieldScoreBase && Shield)
		{
			ShieldScoreBase += ShieldScoreRange;
			Create(BonusShield, GeneratorPosation_S.position);
			StartCoroutine(ScoreEffect());
		}
		if (FirstLevelTime + BronzBombTime < Time.time)
		{
			// Pushes the time out of reach so this bomb spawns once.
			BronzBombTime += 90000;
			UnityEngine.Object.Instantiate(EnemyBomb, new Vector3(GeneratorPosation_B.position.x + UnityEngine.Random.Range(0f - BonusRange, BonusRange), GeneratorPosation_B.position.y + UnityEngine.Random.Range(0f, BonusRange), GeneratorPosation_B.position.z), Quaternion.identity);
		}
		if (FirstLevelTime + SilverBombTime < Time.time)
		{
			SilverBombTime += 90000;
			UnityEngine.Object.Instantiate(EnemyBomb_StartFaz3, new Vector3(GeneratorPosation_B.position.x + UnityEngine.Random.Range(0f - BonusRange, BonusRange), GeneratorPosation_B.position.y + UnityEngine.Random.Range(0f, BonusRange), GeneratorPosation_B.position.z), Quaternion.identity);
		}
		if (FirstLevelTime + GoldBombTme < Time.time)
		{
			GoldBombTme += 90000;
			UnityEngine.Object.Instantiate(EnemyBomb_StartFaz4, new Vector3(GeneratorPosation_B.position.x + UnityEngine.Random.Range(0f - BonusRange, BonusRange), GeneratorPosation_B.position.y + UnityEngine.Random.Range(0f, BonusRange), GeneratorPosation_B.position.z), Quaternion.identity);
		}
		if (FirstLevelTime + Gold2BombTime < Time.time)
		{
			Gold2BombTime += 90000;
			UnityEngine.Object.Instantiate(EnemyBomb_StartFaz5, new Vector3(GeneratorPosation_B.position.x + UnityEngine.Random.Range(0f - BonusRange, BonusRange), GeneratorPosation_B.position.y + UnityEngine.Random.Range(0f, BonusRange), GeneratorPosation_B.position.z), Quaternion.identity);
		}
		if (FirstLevelTime + Gold3BombTime < Time.time)
		{
			Gold3BombTime += 90000;
			UnityEngine.Object.Instantiate(EnemyBomb_StartFaz6, new Vector3(GeneratorPosation_B.position.x + UnityEngine.Random.Range(0f - BonusRange, BonusRange), GeneratorPosation_B.position.y + UnityEngine.Random.Range(0f, BonusRange), GeneratorPosation_B.position.z), Quaternion.identity);
		}
		if (FirstLevelTime + Faz7Time < Time.time)
		{
			Faz7Time += 90000;
			UnityEngine.Object.Instantiate(EnemyBomb_StartFaz7, new Vector3(GeneratorPosation_B.position.x + UnityEngine.Random.Range(0f - BonusRange, BonusRange), GeneratorPosation_B.position.y + UnityEngine.Random.Range(0f, BonusRange), GeneratorPosation_B.position.z), Quaternion.identity);
		}
		// Uses BombTimeBase, the copy made in Start, so the inspector value BombTime stays
		// unchanged.
		if (FirstLevelTime + BombTimeBase < Time.time)
		{
			BombTimeBase += BombTimeRange;
			UnityEngine.Object.Instantiate(EnemyBomb, new Vector3(GeneratorPosation_B.position.x + UnityEngine.Random.Range(0f - BonusRange, BonusRange), GeneratorPosation_B.position.y + UnityEngine.Random.Range(0f, BonusRange), GeneratorPosation_B.position.z), Quaternion.identity);
		}
		if (FirstLevelTime + WaveTime < Time.time)
		{
			WaveTime += WaveTimeRepeat;
			GenerateTimer.SendMessage("GenerateEnable", 60);
		}
		// The clock stops once GameLose is set; it counts from level load, not from
		// FirstLevelTime, so 125.4 seconds shows as 02:05.
		if (!GameControler.GameLose)
		{
			minutes = (int)(Time.timeSinceLevelLoad / 60f);
			seconds = (int)(Time.timeSinceLevelLoad % 60f);
			GameObject.Find("Time").GetComponent<GUIText>().text = string.Format("{0:00}:{1:00}", minutes, seconds);
		}
	}

	public virtual void Create(GameObject prefab, Vector3 Pos)
	{
		// Spawns at the given point, shifted by the same random spread as the bombs.
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(Pos.x + UnityEngine.Random.Range(0f - BonusRange, BonusRange), Pos.y + UnityEngine.Random.Range(0f, BonusRange), Pos.z), Quaternion.identity);
		Vector3 eulerAngles = obj.transform.eulerAngles;
		eulerAngles.x = -90;
		obj.transform.eulerAngles = eulerAngles;
		// Every bonus receives BonusGravity and an option vector of 0.1, BonusWait and 0 through
		// SendMessage.
		obj.SendMessage("AddForces", BonusGravity);
		obj.SendMessage("AddOption", new Vector3(0.1f, BonusWait, 0f));
	}

	public virtual IEnumerator MedalShow(GameObject Medal, int MedalNumber)
	{
		GameObject.Find("GameControler").SendMessage("SurvivalMedal", MedalNumber);
		Medal.gameObject.GetComponent<GUITexture>().enabled = true;
		// The inset height before enlarging is the final size; both width and height end at this
		// value.
		float targetSize = Medal.gameObject.GetComponent<GUITexture>().pixelInset.height;
		Rect inset = Medal.gameObject.GetComponent<GUITexture>().pixelInset;
		inset.width = 1700;
		Medal.gameObject.GetComponent<GUITexture>().pixelInset = inset;
		inset = Medal.gameObject.GetComponent<GUITexture>().pixelInset;
		inset.height = 1700;
		Medal.gameObject.GetComponent<GUITexture>().pixelInset = inset;
		SmallMedalShow(MedalNumber);
		// Shrinks by 120 pixels per frame, so with a target of 100 it takes 14 frames (1700 to
		// 20), and the lines after it snap the size back to 100.
		while (Medal.gameObject.GetComponent<GUITexture>().pixelInset.height > targetSize)
		{
			float newWidth = Medal.gameObject.GetComponent<GUITexture>().pixelInset.width - 120;
			inset = Medal.gameObject.GetComponent<GUITexture>().pixelInset;
			inset.width = newWidth;
			Medal.gameObject.GetComponent<GUITexture>().pixelInset = inset;
			float newHeight = Medal.gameObject.GetComponent<GUITexture>().pixelInset.height - 120;
			inset = Medal.gameObject.GetComponent<GUITexture>().pixelInset;
			inset.height = newHeight;
			Medal.gameObject.GetComponent<GUITexture>().pixelInset = inset;
			yield return null;
		}
		inset = Medal.gameObject.GetComponent<GUITexture>().pixelInset;
		inset.width = targetSize;
		Medal.gameObject.GetComponent<GUITexture>().pixelInset = inset;
		inset = Medal.gameObject.GetComponent<GUITexture>().pixelInset;
		inset.height = targetSize;
		Medal.gameObject.GetComponent<GUITexture>().pixelInset = inset;
		yield return new WaitForSeconds(3f);
		// Fades by 0.02 per frame until alpha drops below zero, about 50 frames from full opacity,
		// and then hides the texture.
		while (Medal.gameObject.GetComponent<GUITexture>().color.a >= 0f)
		{
			float newAlpha = Medal.gameObject.GetComponent<GUITexture>().color.a - 0.02f;
			Color medalColor = Medal.gameObject.GetComponent<GUITexture>().color;
			medalColor.a = newAlpha;
			Medal.gameObject.GetComponent<GUITexture>().color = medalColor;
			yield return null;
		}
		Medal.gameObject.GetComponent<GUITexture>().enabled = false;
	}

	/// <summary>
	/// MedalNumber runs from 1 to 6. SmallMedal needs at least four entries.
	/// </summary>
	public void SmallMedalShow(int MedalNumber)
	{
		// Medals 1 to 3 each show their own icon at index MedalNumber - 1.
		if (MedalNumber < 4)
		{
			SmallMedal[MedalNumber - 1].enabled = true;
		}
		if (MedalNumber == 4)
		{
			// Medals 4 and 5 copy index 2's texture onto index 1 and then index 0, so the icons
			// change over one by one.
			SmallMedal[1].texture = SmallMedal[2].texture;
		}
		if (MedalNumber == 5)
		{
			SmallMedal[0].texture = SmallMedal[2].texture;
		}
		if (MedalNumber == 6)
		{
			// The sixth medal hides the first three icons and shows only index 3.
			SmallMedal[0].enabled = false;
			SmallMedal[1].enabled = false;
			SmallMedal[2].enabled = false;
			SmallMedal[3].enabled = true;
		}
	}

	public virtual void NextLevel()
	{
		GameObject.Find("GameControler").SendMessage("NextLevelAvailableSurvival");
	}

	public virtual void StartFaz2()
	{
		Faz = 2;
	}

	public virtual void StartFaz3()
	{
		Faz = 3;
		// Integer division, so 170 becomes 28.
		MaxNumberGenrate /= 6;
		GenerateBigTimer.SendMessage("SetOption", new Vector4(4f, -4f, 250f, 8f));
		GenerateBigTimer.SendMessage("GenerateEnable", 1);
	}

	public virtual IEnumerator StartFaz4()
	{
		Faz = 4;
		// Stops the big generator and every object tagged Generator_S before the big enemies
		// appear.
		GenerateBigTimer.SendMessage("GenerateDisable");
		GameObject[] Gen_S = GameObject.FindGameObjectsWithTag("Generator_S");
		foreach (GameObject generator in Gen_S)
		{
			generator.SendMessage("StopGenerate", 25);
		}
		yield return new WaitForSeconds(1f);
		// Three are created at once and seven more at 1.3-second gaps, ten in all, the last about
		// 10.1 seconds after this coroutine starts.
		EnemyBigGenerator.SendMessage("Create");
		EnemyBigGenerator.SendMessage("Create");
		EnemyBigGenerator.SendMessage("Create");
		int N = 7;
		int T = 0;
		while (T < N)
		{
			T++;
			yield return new WaitForSeconds(1.3f);
			EnemyBigGenerator.SendMessage("Create");
		}
		// Restores the spawn cap that StartFaz3 reduced.
		MaxNumberGenrate = MaxGenrate;
		GenerateBigTimer.SendMessage("SetOption", new Vector4(5f, -5f, 300f, 25f));
		GenerateBigTimer.SendMessage("GenerateEnable", 2);
	}

	public virtual IEnumerator StartFaz5()
	{
		Faz = 5;
		// The generator is disabled and then reconfigured after 0.1 seconds.
		GenerateBigTimer.SendMessage("GenerateDisable");
		yield return new WaitForSeconds(0.1f);
		GenerateBigTimer.SendMessage("SetOption", new Vector4(4f, -4f, 250f, 25f));
		GenerateBigTimer.SendMessage("GenerateEnable", 1);
	}

	public virtual IEnumerator StartFaz6()
	{
		Faz = 6;
		GenerateBigTimer.SendMessage("GenerateDisable");
		yield return new WaitForSeconds(0.1f);
		GenerateBigTimer.SendMessage("SetOption", new Vector4(5f, -5f, 300f, 25f));
		GenerateBigTimer.SendMessage("GenerateEnable", 2);
	}

	public virtual IEnumerator StartFaz7()
	{
		Faz = 7;
		GenerateBigTimer.SendMessage("GenerateDisable");
		yield return new WaitForSeconds(0.1f);
		GenerateBigTimer.SendMessage("SetOption", new Vector4(5f, -5f, 300f, 8f));
		GenerateBigTimer.SendMessage("GenerateEnable", 2);
	}

	public virtual void Medals()
	{
		if (!NextLevelAvailable)
		{
			NextLevel();
			NextLevelAvailable = true;
		}
		// The else-if chain gives at most one medal per call, and once all six are awarded, calls
		// award nothing more.
		if (!BronzeMedalAvailable)
		{
			StartCoroutine(MedalShow(BronzeMedal, 1));
			BronzeMedalAvailable = true;
		}
		else if (!SilverMedalAvailable)
		{
			StartCoroutine(MedalShow(SilverMedal, 2));
			SilverMedalAvailable = true;
		}
		else if (!GoldMedalAvailable)
		{
			StartCoroutine(MedalShow(GoldMedal, 3));
			GoldMedalAvailable = true;
		}
		else if (!Gold2MedalAvailable)
		{
			StartCoroutine(MedalShow(Gold2Medal, 4));
			Gold2MedalAvailable = true;
		}
		else if (!Gold3MedalAvailable)
		{
			StartCoroutine(MedalShow(Gold3Medal, 5));
			Gold3MedalAvailable = true;
		}
		else if (!PlatinMedalAvailable)
		{
			StartCoroutine(MedalShow(PlatinMedal, 6));
			PlatinMedalAvailable = true;
		}
	}

	public virtual IEnumerator ScoreEffect()
	{
		// Starts red and enlarged; green and blue rise by 0.05 per frame, taking 21 frames from
		// zero, while the scale shrinks by 0.105 in x, slightly more than the 0.1 added.
		MyScore.material.color = Color.red;
		MyScore.transform.localScale += new Vector3(0.1f, 0.2f, 0f);
		Color scoreColor;
		while (MyScore.material.color.g <= 1f)
		{
			MyScore.transform.localScale -= new Vector3(0.005f, 0.01f, 0f);
			float newGreen = MyScore.material.color.g + 0.05f;
			scoreColor = MyScore.material.color;
			scoreColor.g = newGreen;
			MyScore.material.color = scoreColor;
			float newBlue = MyScore.material.color.b + 0.05f;
			scoreColor = MyScore.material.color;
			scoreColor.b = newBlue;
			MyScore.material.color = scoreColor;
			yield return null;
		}
		// Puts back the size stored in Start, removing the leftover shrink from the loop.
		MyScore.transform.localScale = MyScoreScale;
	}

	public virtual void Main()
	{
	}
}
