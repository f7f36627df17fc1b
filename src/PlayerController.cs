/*
 * Drives the player: FixedUpdate reads keyboard, joystick and d-pad input to step the position,
 * and fires volleys from Fire1 or the on-screen button under a shared cooldown. ShootLasers picks
 * the number of laser spawn points and the cooldown from evolution, which Start reads from the
 * GameController level. An enemy contact costs one health, moves the player back to the origin and
 * grants a timed shield; at zero health the game-over object is shown and the player is destroyed.
 * A coroutine keeps currVel up to date, and PlayerHelperBot reads it to aim its shots.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour {
	public float playerSpeed = 0.001f;
	public float rateOfFire = 0.2f;
	/// <summary>
	/// Holds the configured fire interval, while rateOfFire itself serves as the remaining
	/// cooldown.
	/// </summary>
	private float rateHolder;
	public int evolution;
	public Joystick joystick;
	public DPadController dPad;
	public GameObject laser;
	public GameObject shield;
	public float shieldActiveTime = 3f;
	private float shieldActiveTimeHolder;
	private bool shieldActive;
	public Transform laser2;
	public Transform laser3;
	public Transform laser4;
	public Transform laser5;
	public Transform laser6;
	private bool vibrate;
	private float timerHolder;
	public float hitTimer = 0.5f;
	private bool hit;
	public GameObject particleBlood;
	private HeartsController hearts;
	private GameController gameController;
	private GameObject gameOver;
	private CameraShake cameraShake;
	private bool shooting;
	private Vector3 prevPos;
	/// <summary>
	/// Holds previous minus current position per second, so it points opposite to the direction of
	/// travel.
	/// </summary>
	public Vector3 currVel;
	private Vector3 prevVel;
	// Use this for initialization
	void Start () {
		rateHolder = rateOfFire;
		// A zero cooldown lets the first shot fire immediately.
		rateOfFire = 0;
		timerHolder = hitTimer;
		if(GameObject.FindGameObjectWithTag("GameController"))
		{
			hearts = GameObject.FindGameObjectWithTag("Hearts").GetComponent<HeartsController>();
			gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController> ();
			evolution = gameController.GetComponent<GameController> ().currentLvl;
			// FindGameObjectWithTag does not find inactive objects, so this is looked up while
			// still active and then hidden until the player dies.
			gameOver = GameObject.FindGameObjectWithTag ("GameOver");
			gameOver.SetActive (false);
			shieldActiveTimeHolder = shieldActiveTime;
			// The player starts with contact immunity running for shieldActiveTime seconds.
			shieldActive = true;
		}

		cameraShake = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraShake>();

		StartCoroutine(CalcVelocity());
		if(PlayerPrefs.GetInt("Vibrate") == 1)
		{
			vibrate = true;
		} else {
			vibrate = false;
		}
	}

	private IEnumerator CalcVelocity()
	{
		while(Application.isPlaying)
		{
			prevPos = transform.position;
			yield return new WaitForEndOfFrame(); //For move position to occur
			currVel = (prevPos - transform.position)/Time.deltaTime;
			// Tiny or zero readings are replaced by the last larger one, so after the player
			// stops, currVel keeps the last travel direction; before any movement it stays zero.
			// For example, a 0.5 unit step right in a 0.02 s frame gives (-25, 0, 0).
			if(currVel.magnitude <= 0.1f)
			{
				currVel = prevVel;
			}
			if(currVel.magnitude > 0.1f)
			{
				prevVel = currVel;
			}
		}
	}

	void FixedUpdate () {
		ShieldActive ();

		// Each pressed direction adds a flat playerSpeed per fixed step, so diagonal input moves
		// on both axes. The vertical branches run last and set the final rotation.
		if(Input.GetKey("right") || Input.GetKey("d") || (joystick.Horizontal > 0.1f) || dPad.horizontal == 1)
		{

			transform.position = new Vector3(transform.position.x + playerSpeed, transform.position.y, 0);
			transform.rotation = Quaternion.Euler(0, 0, 270f);
		}

		if(Input.GetKey("left") || Input.GetKey("a") || (joystick.Horizontal < -0.1f)  || dPad.horizontal == -1)
		{
			transform.position = new Vector3(transform.position.x - playerSpeed, transform.position.y, 0);
			transform.rotation = Quaternion.Euler(0, 0, 90f);
		}

		if(Input.GetKey("up") || Input.GetKey("w") || (joystick.Vertical > 0.1f) || dPad.vertical  == 1)
		{
			transform.position = new Vector3(transform.position.x, transform.position.y + playerSpeed, 0);
			transform.rotation = Quaternion.Euler(0, 0, 0);

		}

		if(Input.GetKey("down") || Input.GetKey("s") || (joystick.Vertical < -0.1f) || dPad.vertical  == -1)
		{
			transform.position = new Vector3(transform.position.x, transform.position.y - playerSpeed, 0);
			transform.rotation = Quaternion.Euler(0, 0, 180f);
		}

		if(Input.GetButton("Fire1"))
		{

			if(rateOfFire <= 0)
			{
				ShootLasers();
			}

		}

		// When Fire1 and the button are both active in one step and rateHolder is positive, the
		// first call restores the cooldown, so this second check fails.
		if(shooting)
		{
			if(rateOfFire <= 0)
			{
				ShootLasers();
			}
		}

		if(rateOfFire > 0)
		{
			rateOfFire = rateOfFire - Time.deltaTime;
		}


	}
	public void FireButtonOn()
	{
		shooting = true;
	}

	public void FireButtonOff()
	{
		shooting = false;
	}

	public void ShootLasers()
	{
		MainSFXControllerScript.sFXSingleton.audioClips[0].Play();
		// Evolution 0 fires one laser from the player itself, and 1 to 3 use two, three and five
		// spawn points at the base interval. Evolutions 4 to 8 keep five points and shorten the
		// interval; at evolution 8, 0.2 s becomes 0.2 × 0.75 = 0.15 s. Other values play the sound
		// but spawn nothing and leave the cooldown at zero.
		if(evolution == 0)
		{
			Instantiate(laser, transform.position, transform.rotation);
			rateOfFire = rateHolder;
			

		}
		if(evolution == 1)
		{
			Instantiate(laser, laser2.transform.position, laser2.transform.rotation);
			Instantiate(laser, laser3.transform.position, laser3.transform.rotation);
			rateOfFire = rateHolder;


		}
		if(evolution == 2)
		{
			Instantiate(laser, laser2.transform.position, laser2.transform.rotation);
			Instantiate(laser, laser3.transform.position, laser3.transform.rotation);
			Instantiate(laser, laser4.transform.position, laser4.transform.rotation);
			rateOfFire = rateHolder;

		}
		if(evolution == 3)
		{
			Instantiate(laser, laser2.transform.position, laser2.transform.rotation);
			Instantiate(laser, laser3.transform.position, laser3.transform.rotation);
			Instantiate(laser, laser4.transform.position, laser4.transform.rotation);
			Instantiate(laser, laser5.transform.position, laser5.transform.rotation);
			Instantiate(laser, laser6.transform.position, laser6.transform.rotation);
			rateOfFire = rateHolder;

		}
		if(evolution == 4)
		{
			Instantiate(laser, laser2.transform.position, laser2.transform.rotation);
			Instantiate(laser, laser3.transform.position, laser3.transform.rotation);
			Instantiate(laser, laser4.transform.position, laser4.transform.rotation);
			Instantiate(laser, laser5.transform.position, laser5.transform.rotation);
			Instantiate(laser, laser6.transform.position, laser6.transform.rotation);
			rateOfFire = rateHolder* 0.95f;

		}
		if(evolution == 5)
		{
			Instantiate(laser, laser2.transform.position, laser2.transform.rotation);
			Instantiate(laser, laser3.transform.position, laser3.transform.rotation);
			Instantiate(laser, laser4.transform.position, laser4.transform.rotation);
			Instantiate(laser, laser5.transform.position, laser5.transform.rotation);
			Instantiate(laser, laser6.transform.position, laser6.transform.rotation);
			rateOfFire = rateHolder* 0.9f;

		}
		if(evolution == 6)
		{
			Instantiate(laser, laser2.transform.position, laser2.transform.rotation);
			Instantiate(laser, laser3.transform.position, laser3.transform.rotation);
			Instantiate(laser, laser4.transform.position, laser4.transform.rotation);
			Instantiate(laser, laser5.transform.position, laser5.transform.rotation);
			Instantiate(laser, laser6.transform.position, laser6.transform.rotation);
			rateOfFire = rateHolder* 0.85f;

		}
		if(evolution == 7)
		{
			Instantiate(laser, laser2.transform.position, laser2.transform.rotation);
			Instantiate(laser, laser3.transform.position, laser3.transform.rotation);
			Instantiate(laser, laser4.transform.position, laser4.transform.rotation);
			Instantiate(laser, laser5.transform.position, laser5.transform.rotation);
			Instantiate(laser, laser6.transform.position, laser6.transform.rotation);
			rateOfFire = rateHolder* 0.8f;

		}
		if(evolution == 8)
		{
			Instantiate(laser, laser2.transform.position, laser2.transform.rotation);
			Instantiate(laser, laser3.transform.position, laser3.transform.rotation);
			Instantiate(laser, laser4.transform.position, laser4.transform.rotation);
			Instantiate(laser, laser5.transform.position, laser5.transform.rotation);
			Instantiate(laser, laser6.transform.position, laser6.transform.rotation);
			rateOfFire = rateHolder* 0.75f;

		}
	}


	void OnTriggerEnter2D(Collider2D other) {
		// Contacts while the shield timer runs are ignored entirely.
		if(other.tag == "Enemy" && !shieldActive)
		{
			Instantiate(particleBlood, transform.position, Quaternion.identity);
			if (vibrate) {
				Vibration.Vibrate (500);
			}

			cameraShake.shakeDuration = 0.5f;

			transform.position = Vector2.zero;
			gameController.health = gameController.health - 1;
			hearts.UpdateHeartsController();
			hit = true;
			hitTimer = timerHolder;
			shield.SetActive(true);
			shieldActive = true;


			MainSFXControllerScript.sFXSingleton.audioClips[6].Play();




			// Destroying the player stops this script, and PlayerHelperBot only looks for a Player
			// again while health is above zero.
			if(gameController.health <= 0)
			{
				MainSFXControllerScript.sFXSingleton.audioClips[1].Play();
				gameOver.SetActive (true);
				Destroy(gameObject);
			}
		}




			
		
	}

	void ShieldActive()
	{
		// Counts the immunity down by frame time and refills it to the stored duration when it
		// expires, ready for the next hit.
		if(shieldActive)
		{
			shieldActiveTime = shieldActiveTime - Time.deltaTime;

			if(shieldActiveTime <= 0)
			{
				shieldActive = false;
				shieldActiveTime = shieldActiveTimeHolder;

			}
		}
		
	}


	


}
