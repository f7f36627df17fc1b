/*
 * Acts as a shoot-to-start target: a laser hitting it flashes the text, then fades a black sprite
 * in and loads scene index 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayTrigger : MonoBehaviour {

	public SpriteRenderer blackout;
	public float timer = 2f;
	private float timerHolder;
	private bool entered;
	public Color hitColor;
	public Color normalColor;
	Text text;
	private bool hit;
	private float timerHit = 0.2f;
	// Use this for initialization
	void Start () {
		timerHolder = timer;
		blackout.color = new Color(0,0,0,0);
		text = GetComponent<Text>();
	}


	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Laser")
		{
			MainSFXControllerScript.sFXSingleton.audioClips[3].Play();
			Destroy(other.gameObject);
			hit = true;
			entered = true;
		}
	}

	void FixedUpdate()
	{
		if(entered)
		{
			// Alpha is computed before the countdown. With timer 2 it is 0 at the hit, 1 once one
			// second has passed, and above 1 after that.
			blackout.color = new Color(0,0,0,(timerHolder - timer)/ timer);
			timer = timer - Time.deltaTime;
			if(timer <= 0)
			{
				entered = false;
				SceneManager.LoadScene(1);
			}
		}

		if(hit)
		{
			text.color = hitColor;
			timerHit = timerHit - Time.deltaTime;
		}
		// timerHit only drops while hit is set, so this restores the normal colour about 0.2 s
		// after a hit.
		if(timerHit <= 0)
		{
			text.color = normalColor;
			hit = false;
			timerHit = 0.2f;
		}
	}
}
