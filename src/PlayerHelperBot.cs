/*
 * Keeps a helper orbiting the player at a set radius. While Fire1 is held, it fires lasers along
 * the player's last travel direction on its own cooldown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerHelperBot : MonoBehaviour {

	public GameObject laserBot;
	public float rateOfFire;
	private float rateHolder;
	public Transform center;
	public Vector3 axis = Vector3.up;
	public Vector3 desiredPosition;
	public float radius = 2.0f;
	public float radiusSpeed = 0.5f;
	public float rotationSpeed = 80.0f;
	public float laserSpeed = 1;
	private Vector3 newCenterOfPlayer;
	private PlayerController playerController;

	// Use this for initialization
	void Start () {
		if(center == null)
		{
			center = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();

		}

		playerController = center.GetComponent<PlayerController>();

		// Snaps onto the orbit: (3, 4, 0) around the origin with radius 2 becomes (1.2, 1.6, 0).
		transform.position = (transform.position - center.position).normalized *  radius + center.position;
		rateHolder = rateOfFire;
		rateOfFire = 0;
	}

	void Update()
	{
		if(center)
		{
			
			newCenterOfPlayer = new Vector3(center.position.x, center.position.y , center.position.z );
			transform.RotateAround (newCenterOfPlayer, axis, rotationSpeed * Time.deltaTime);
			desiredPosition = (transform.position - center.position).normalized * radius + center.position;
			transform.position = Vector3.MoveTowards(transform.position, desiredPosition, Time.deltaTime * radiusSpeed);
		}

		// A destroyed player compares as null, and it is only looked up again while health
		// remains, so the helper stays idle after game over.
		if(!center && GameController.gameController.health > 0)
		{
			center = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
			playerController = center.GetComponent<PlayerController>();
		}


	}
	

	void FixedUpdate()
	{
		if(Input.GetButton("Fire1"))
		{
			
			if(rateOfFire <= 0)
			{
				ShootLaserBot();
			}

		}



		if(rateOfFire > 0)
		{
			rateOfFire = rateOfFire - Time.deltaTime;
		}
	}

	void ShootLaserBot()
	{
		GameObject laser = Instantiate(laserBot, transform.position, transform.rotation);
		// currVel points against travel, so negating it sends the laser the way the player last
		// moved. With no movement yet it is zero and the laser stays put.
		laser.GetComponent<Rigidbody2D>().velocity = -playerController.currVel * laserSpeed;

		rateOfFire = rateHolder;
	}



}
