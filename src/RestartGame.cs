/*
 * Restarts from scene index 0 after showing an ad, resetting the background music to its first
 * track and discarding the GameController.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartGame : MonoBehaviour {


	private GameController gameController;
	private WatchAd watchAd;
	// Use this for initialization
	void Start () {
		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		watchAd = GameObject.FindGameObjectWithTag("Ad").GetComponent<WatchAd>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void RestartLevel()
	{
		watchAd.ShowAd("rewardedVideoZone ");
		MainSFXControllerScript.sFXSingleton.audioClips[8].Play();
		// Only track 0 is left audible, and bgm must hold at least eight sources.
		BGMSingleton.bGMSingleton.bgm[0].volume = 0.4f;
		BGMSingleton.bGMSingleton.bgm[1].volume = 0.0f;
		BGMSingleton.bGMSingleton.bgm[2].volume = 0f;
		BGMSingleton.bGMSingleton.bgm[3].volume = 0f;
		BGMSingleton.bGMSingleton.bgm[4].volume = 0f;
		BGMSingleton.bGMSingleton.bgm[5].volume = 0f;
		BGMSingleton.bGMSingleton.bgm[6].volume = 0f;
		BGMSingleton.bGMSingleton.bgm[7].volume = 0f;
		// Destroying the controller object takes its stage and health with it.
		Destroy(gameController.gameObject);
		SceneManager.LoadScene(0);
	}
}
