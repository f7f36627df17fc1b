/*
 * For stages 5 and below, drops heartPacks heart prefabs at random points when the scene starts.
 */
using UnityEngine;

public class PlaceHealthPacks : MonoBehaviour {

	public GameObject heartPack;
	public int heartPacks = 2;
	private GameController gameController;



	// Use this for initialization
	void Start () {
		
		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		if(gameController.stage <= 5)
		{
			for(int i = 0; i < heartPacks; i++)
			{
					// This is the integer Random.Range, so each coordinate is a whole number from
					// -110 to 109.
					Instantiate(heartPack, new Vector3(UnityEngine.Random.Range(-110,110), UnityEngine.Random.Range(-110,110), 0), Quaternion.identity);
			}

		}
	

		
	}
	

}
