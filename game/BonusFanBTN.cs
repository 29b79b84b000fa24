/*
 * Runs an on-screen GUITexture button that spends one fan charge and spawns the Fan_Fx effect on
 * the surface under the player. Start scales the button and its count label from the reference
 * layout to the real screen and caches positions. Update reads touches, shows shop stock plus
 * GameControler.BonusFan in the label, fades the button and moves it. A touch that begins on the
 * button runs OnTouchUp, and OnMouseUp does the same work on desktop. Each press uses a free
 * charge before shop stock, raycasts down from the player and squashes the button for 0.2 seconds.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class BonusFanBTN : MonoBehaviour
{
	/// <summary>
	/// Effect prefab instantiated at the raycast hit point each time a charge is spent.
	/// </summary>
	public GameObject Fan_Fx;

	/// <summary>
	/// Only layers in this mask can stop the downward raycast from the player.
	/// </summary>
	public LayerMask myLayerMask;

	/// <summary>
	/// Original local scale, saved in Start so the squash after a press can be undone.
	/// </summary>
	private float button_scale_X;

	private float button_scale_Y;

	public float Screen_width;

	public float Screen_height;

	private Vector2 resolution;

	/// <summary>
	/// Ratios of real screen size to the reference layout, set once in Start.
	/// </summary>
	private float x;

	private float y;

	private GameObject _Player;

	/// <summary>
	/// Button's scaled inset y and height, captured at the end of Start as the base for stacking
	/// under the tornado button.
	/// </summary>
	private int YPos;

	private int MyHight;

	private GameObject Tornado_BTN;

	private GameObject BonusNumber;

	/// <summary>
	/// Copy of FanShop read in Start; it is lowered together with FanShop when a shop charge is
	/// spent, and it is what the label shows.
	/// </summary>
	private int BonusNumberShop;

	public GameDataManager GameDataManagerComponent;

	/// <summary>
	/// Reference layout size; Unity's serialized inspector values for these public fields replace
	/// the defaults after construction.
	/// </summary>
	public BonusFanBTN()
	{
		Screen_width = 1438f;
		Screen_height = 900f;
	}

	public virtual void Start()
	{
		GameDataManagerComponent = GameObject.Find("Startup").GetComponent("GameDataManager") as GameDataManager;
		button_scale_X = transform.localScale.x;
		button_scale_Y = transform.localScale.y;
		_Player = GameObject.Find("Player");
		resolution = new Vector2(Screen.width, Screen.height);
		// An int divided by a float gives a float ratio: a 2876-pixel-wide screen gives x = 2, so
		// an inset x of 100 becomes 200 and a width of 64 becomes 128.
		x = Screen.width / Screen_width;
		y = Screen.height / Screen_height;
		// Rect is a struct, so each field is changed on a copy and the copy is assigned back to
		// pixelInset.
		float x2 = GetComponent<GUITexture>().pixelInset.x * x;
		Rect pixelInset = GetComponent<GUITexture>().pixelInset;
		pixelInset.x = x2;
		GetComponent<GUITexture>().pixelInset = pixelInset;
		float y2 = GetComponent<GUITexture>().pixelInset.y * y;
		Rect pixelInset2 = GetComponent<GUITexture>().pixelInset;
		pixelInset2.y = y2;
		GetComponent<GUITexture>().pixelInset = pixelInset2;
		float width = GetComponent<GUITexture>().pixelInset.width * x;
		Rect pixelInset3 = GetComponent<GUITexture>().pixelInset;
		pixelInset3.width = width;
		GetComponent<GUITexture>().pixelInset = pixelInset3;
		float height = GetComponent<GUITexture>().pixelInset.height * y;
		Rect pixelInset4 = GetComponent<GUITexture>().pixelInset;
		pixelInset4.height = height;
		GetComponent<GUITexture>().pixelInset = pixelInset4;
		BonusNumberShop = GameDataManagerComponent.FanShop;
		BonusNumber = GameObject.Find("FanBTN_Num");
		// The label offset is scaled the same way, though Update overwrites its y with the
		// button's y whenever a count is shown.
		float x3 = BonusNumber.GetComponent<GUIText>().pixelOffset.x * x;
		Vector2 pixelOffset = BonusNumber.GetComponent<GUIText>().pixelOffset;
		pixelOffset.x = x3;
		BonusNumber.GetComponent<GUIText>().pixelOffset = pixelOffset;
		float y3 = BonusNumber.GetComponent<GUIText>().pixelOffset.y * y;
		Vector2 pixelOffset2 = BonusNumber.GetComponent<GUIText>().pixelOffset;
		pixelOffset2.y = y3;
		BonusNumber.GetComponent<GUIText>().pixelOffset = pixelOffset2;
		// Font size scales with height and truncates: 30 at y = 0.8 gives 24.
		BonusNumber.GetComponent<GUIText>().fontSize = (int)(BonusNumber.GetComponent<GUIText>().fontSize * y);
		Tornado_BTN = GameObject.Find("TornadoBTN");
		// Read after scaling, so both values are already in real screen pixels.
		MyHight = (int)GetComponent<GUITexture>().pixelInset.height;
		YPos = (int)GetComponent<GUITexture>().pixelInset.y;
	}

	public virtual void Update()
	{
		if (Input.touchCount > 0)
		{
			int i = 0;
			while (i < Input.touchCount)
			{
				Touch touch = Input.GetTouch(i);
				// Only the Began phase counts, so a held finger fires once; each new finger on the
				// button starts its own coroutine.
				if (touch.phase == TouchPhase.Began && GetComponent<GUITexture>().HitTest(touch.position))
				{
					StartCoroutine(OnTouchUp());
				}
				i++;
			}
		}
		// The shown count is cached shop stock plus free fans, e.g. 2 + 1 displays 3; at zero or
		// below the label is hidden.
		if (BonusNumberShop + GameControler.BonusFan > 0)
		{
			if (!BonusNumber.GetComponent<GUIText>().enabled)
			{
				BonusNumber.GetComponent<GUIText>().enabled = true;
			}
			BonusNumber.GetComponent<GUIText>().text = "" + (BonusNumberShop + GameControler.BonusFan);
			float y = GetComponent<GUITexture>().pixelInset.y;
			Vector2 pixelOffset = BonusNumber.GetComponent<GUIText>().pixelOffset;
			pixelOffset.y = y;
			BonusNumber.GetComponent<GUIText>().pixelOffset = pixelOffset;
		}
		else if (BonusNumber.GetComponent<GUIText>().enabled)
		{
			BonusNumber.GetComponent<GUIText>().enabled = false;
		}
		// Alpha drops 0.02 each frame while no free fan is left, even if shop stock remains; from
		// 1 it reaches 0 after 50 frames. This class only ever lowers it.
		if (GameControler.BonusFan <= 0 && GetComponent<GUITexture>().color.a > 0f)
		{
			float a = GetComponent<GUITexture>().color.a - 0.02f;
			Color color = GetComponent<GUITexture>().color;
			color.a = a;
			GetComponent<GUITexture>().color = color;
		}
		// While the tornado button is visible this one sits below it: with YPos 500 and MyHight 80
		// it moves to 500 - 92 = 408, otherwise it stays at 500.
		if (GetComponent<GUITexture>().color.a > 0f)
		{
			if (Tornado_BTN.GetComponent<GUITexture>().color.a > 0f)
			{
				Rect pixelInset = GetComponent<GUITexture>().pixelInset;
				pixelInset.y = YPos - MyHight * 1.15f;
				GetComponent<GUITexture>().pixelInset = pixelInset;
			}
			else
			{
				Rect pixelInset2 = GetComponent<GUITexture>().pixelInset;
				pixelInset2.y = YPos;
				GetComponent<GUITexture>().pixelInset = pixelInset2;
			}
		}
		else
		{
			// A fully faded button is moved far below the screen, so on-screen touch positions
			// fall outside it.
			Rect pixelInset3 = GetComponent<GUITexture>().pixelInset;
			pixelInset3.y = -2000;
			GetComponent<GUITexture>().pixelInset = pixelInset3;
		}
	}

	/// <summary>
	/// Mouse version of OnTouchUp; on mobile platforms it stops at once so only touch input counts
	/// there.
	/// </summary>
	public virtual IEnumerator OnMouseUp()
	{
		if (Application.isMobilePlatform)
		{
			yield break;
		}
		if (GameControler.InMenu)
		{
			yield break;
		}
		if (Musmus.State == "turbo")
		{
			yield break;
		}
		if (GameControler.BonusFan > 0 || GameDataManagerComponent.FanShop > 0)
		{
			// Free fans are used first; only when none is left is shop stock spent, lowering
			// FanShop, the cached copy and GameControler.BonusFanShop together.
			if (GameControler.BonusFan <= 0)
			{
				GameDataManagerComponent.FanShop--;
				BonusNumberShop--;
				GameControler.BonusFanShop--;
			}
			else
			{
				GameControler.BonusFan--;
			}
			// Squashed scale as press feedback; it is restored after the 0.2-second wait below.
			transform.localScale = new Vector3(0.02f, 0.04f, transform.localScale.z);
			RaycastHit hit;
			// Casts 50 units straight down from the player; if nothing on myLayerMask is hit, the
			// charge is still spent but no effect appears.
			if (Physics.Raycast(_Player.transform.position, -Vector3.up, out hit, 50f, myLayerMask))
			{
				if (hit.collider.name == "IceRock")
				{
					// On IceRock the effect rises 0.25 and moves 1 forward in z, so a hit at (3,
					// 2, 0) gives (3, 2.25, 1). It is parented to the rock so it travels with it,
					// and its local z rotation is reset to 0.
					GameObject fanFx = (GameObject)UnityEngine.Object.Instantiate(Fan_Fx, hit.point, Quaternion.identity);
					float y = fanFx.transform.position.y + 0.25f;
					Vector3 position = fanFx.transform.position;
					position.y = y;
					fanFx.transform.position = position;
					float z = fanFx.transform.position.z + 1f;
					Vector3 position2 = fanFx.transform.position;
					position2.z = z;
					fanFx.transform.position = position2;
					fanFx.transform.parent = hit.transform;
					Vector3 localEulerAngles = fanFx.transform.localEulerAngles;
					localEulerAngles.z = 0;
					fanFx.transform.localEulerAngles = localEulerAngles;
				}
				else if (hit.collider.name == "PistonLandScape")
				{
					// On PistonLandScape the effect sits 1.2 below the hit point, again 1 forward
					// in z, and stays unparented.
					GameObject fanFx = (GameObject)UnityEngine.Object.Instantiate(Fan_Fx, hit.point, Quaternion.identity);
					float y2 = fanFx.transform.position.y - 1.2f;
					Vector3 position3 = fanFx.transform.position;
					position3.y = y2;
					fanFx.transform.position = position3;
					float z2 = fanFx.transform.position.z + 1f;
					Vector3 position4 = fanFx.transform.position;
					position4.z = z2;
					fanFx.transform.position = position4;
				}
				else
				{
					// On any other surface the effect sits 0.6 above the hit point and 1 forward
					// in z.
					GameObject fanFx = (GameObject)UnityEngine.Object.Instantiate(Fan_Fx, hit.point, Quaternion.identity);
					float y3 = fanFx.transform.position.y + 0.6f;
					Vector3 position5 = fanFx.transform.position;
					position5.y = y3;
					fanFx.transform.position = position5;
					float z3 = fanFx.transform.position.z + 1f;
					Vector3 position6 = fanFx.transform.position;
					position6.z = z3;
					fanFx.transform.position = position6;
				}
			}
			yield return new WaitForSeconds(0.2f);
			transform.localScale = new Vector3(button_scale_X, button_scale_Y, transform.localScale.z);
		}
	}

	/// <summary>
	/// Same flow as OnMouseUp without the mobile check; Update starts it for each touch that begins
	/// on the button. Menus and the turbo state stop it before any charge is spent.
	/// </summary>
	public virtual IEnumerator OnTouchUp()
	{
		if (GameControler.InMenu)
		{
			yield break;
		}
		if (Musmus.State == "turbo")
		{
			yield break;
		}
		if (GameControler.BonusFan > 0 || GameDataManagerComponent.FanShop > 0)
		{
			if (GameControler.BonusFan <= 0)
			{
				GameDataManagerComponent.FanShop--;
				BonusNumberShop--;
				GameControler.BonusFanShop--;
			}
			else
			{
				GameControler.BonusFan--;
			}
			transform.localScale = new Vector3(0.02f, 0.04f, transform.localScale.z);
			RaycastHit hit;
			if (Physics.Raycast(_Player.transform.position, -Vector3.up, out hit, 50f, myLayerMask))
			{
				if (hit.collider.name == "IceRock")
				{
					GameObject fanFx = (GameObject)UnityEngine.Object.Instantiate(Fan_Fx, hit.point, Quaternion.identity);
					float y = fanFx.transform.position.y + 0.25f;
					Vector3 position = fanFx.transform.position;
					position.y = y;
					fanFx.transform.position = position;
					float z = fanFx.transform.position.z + 1f;
					Vector3 position2 = fanFx.transform.position;
					position2.z = z;
					fanFx.transform.position = position2;
					fanFx.transform.parent = hit.transform;
					Vector3 localEulerAngles = fanFx.transform.localEulerAngles;
					localEulerAngles.z = 0;
					fanFx.transform.localEulerAngles = localEulerAngles;
				}
				else if (hit.collider.name == "PistonLandScape")
				{
					GameObject fanFx = (GameObject)UnityEngine.Object.Instantiate(Fan_Fx, hit.point, Quaternion.identity);
					float y2 = fanFx.transform.position.y - 1.2f;
					Vector3 position3 = fanFx.transform.position;
					position3.y = y2;
					fanFx.transform.position = position3;
					float z2 = fanFx.transform.position.z + 1f;
					Vector3 position4 = fanFx.transform.position;
					position4.z = z2;
					fanFx.transform.position = position4;
				}
				else
				{
					GameObject fanFx = (GameObject)UnityEngine.Object.Instantiate(Fan_Fx, hit.point, Quaternion.identity);
					float y3 = fanFx.transform.position.y + 0.6f;
					Vector3 position5 = fanFx.transform.position;
					position5.y = y3;
					fanFx.transform.position = position5;
					float z3 = fanFx.transform.position.z + 1f;
					Vector3 position6 = fanFx.transform.position;
					position6.z = z3;
					fanFx.transform.position = position6;
				}
			}
			yield return new WaitForSeconds(0.2f);
			transform.localScale = new Vector3(button_scale_X, button_scale_Y, transform.localScale.z);
		}
	}

	public virtual void Main()
	{
	}
}
