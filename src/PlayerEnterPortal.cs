/*
 * Spins continuously. When the player first touches it, it turns on the player's shield, fades the
 * blackout image in, then advances the stage and reloads scene index 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class PlayerEnterPortal : MonoBehaviour {

	public float rotationSpeed = 2f;
	public float timer = 4f;
	private bool entered;
	private GameController gameController;
	private Image blackout;
	private float timerHolder;
	private Collider2D collider;

	// Use this for initialization
	void Start () {
		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		blackout = GameObject.FindGameObjectWithTag("Blackout").GetComponent<Image>();	
		collider = GetComponent<Collider2D>();
		timerHolder = timer;
	}


	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Player" && !entered)
		{
			MainSFXControllerScript.sFXSingleton.audioClips[7].Play();
			// Disabling the collider and setting entered stop a second contact from restarting the
			// sequence.
			collider.enabled = false;
			entered = true;
			// The true argument includes inactive children, so a hidden child named Shield is
			// found and switched on.
			Transform[] tx = other.GetComponentsInChildren<Transform>(true);
			foreach(Transform t in tx)
			{
				if(t.name == "Shield")
				{
					t.transform.gameObject.SetActive(true);
				}
			}
		}
	}


	void FixedUpdate() 
	{
		transform.Rotate(new Vector3(0, 0, rotationSpeed));
	}

	void Update()
	{
		if(entered)
		{
			// Same fade as the start trigger: with timer 4 the alpha reaches 1 once two seconds
			// have passed.
			blackout.color = new Color(0,0,0,(timerHolder - timer)/ timer);
			timer = timer - Time.deltaTime;
			if(timer <= 0)
			{
				entered = false;
				// PlaceBoss and PlaceHealthPacks choose their spawns from this stage value.
				gameController.stage++;
				Destroy(GameObject.FindGameObjectWithTag("Ad").gameObject);
				SceneManager.LoadScene(1);
			}
		}
	}

}
