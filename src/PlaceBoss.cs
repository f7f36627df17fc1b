/*
 * Spawns the boss line-up for the current stage when the scene starts. Start picks a random start
 * transform and passes its position to PlaceBossInScene. PlaceBossInScene reads the shared
 * GameController stage and instantiates a fixed set of prefabs from the boss and bossNoPortal
 * arrays, some at that position and some at its negation. The stage must already be set on the
 * GameController before this Start runs.
 */
using UnityEngine;


public class PlaceBoss : MonoBehaviour {


	/// <summary>
	/// PlaceBossInScene indexes this up to 7, so it needs at least eight prefabs. The index order
	/// does not follow the stage number: stage 1 uses entry 2 and stage 2 uses entry 1.
	/// </summary>
	public GameObject[] boss;
	/// <summary>
	/// Entries 0, 1, 2, 3 and 5 are used, so at least six are needed.
	/// </summary>
	public GameObject[] bossNoPortal;
	/// <summary>
	/// Needs at least three entries, since indices 0 to 2 can be chosen.
	/// </summary>
	public Transform[] bossStartTransforms ;
	private int bossTransformIndex;
	private GameController gameController;
	// Use this for initialization
	void Start () {

		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		// The int overload of Random.Range excludes its upper bound, so this yields 0, 1 or 2.
		// Each matching branch below makes the same call with that index.
		bossTransformIndex = UnityEngine.Random.Range(0,3);
		if(bossTransformIndex == 0)
		{
			PlaceBossInScene(bossStartTransforms[bossTransformIndex].position);

		}
		if(bossTransformIndex == 1)
		{
			
			PlaceBossInScene(bossStartTransforms[bossTransformIndex].position);

		}
		if(bossTransformIndex == 2)
		{
			
			PlaceBossInScene(bossStartTransforms[bossTransformIndex].position);

		}
		if(bossTransformIndex == 3)
		{
			
			PlaceBossInScene(bossStartTransforms[bossTransformIndex].position);
		}

	}

	/// <summary>
	/// Picks the prefab set from the stage. Negative stages spawn nothing, and every stage of 11 or
	/// more gets the same largest set. Negating the position mirrors it through the world origin,
	/// so a start at (60, -40, 0) puts mirrored spawns at (-60, 40, 0).
	/// </summary>
	private void PlaceBossInScene(Vector3 position)
	{
		if(gameController.stage == 0)
		{
			Instantiate(boss[0], position, Quaternion.identity);
		}
		if(gameController.stage == 1)
		{
			Instantiate(boss[2], position , Quaternion.identity);
		}
		if(gameController.stage == 2)
		{
			Instantiate(boss[1], position, Quaternion.identity);
		}
		if(gameController.stage == 3)
		{
			Instantiate(boss[5], -position, Quaternion.identity);
		}
		if(gameController.stage == 4)
		{
			Instantiate(boss[3], -position, Quaternion.identity);
			Instantiate(bossNoPortal[0], position, Quaternion.identity);
		}
		if(gameController.stage == 5)
		{
			Instantiate(boss[4], -position, Quaternion.identity);
			Instantiate(bossNoPortal[0], position, Quaternion.identity);
			Instantiate(bossNoPortal[0], -position, Quaternion.identity);

		}
		if(gameController.stage == 6)
		{
			Instantiate(boss[6], -position, Quaternion.identity);
			Instantiate(bossNoPortal[0], position, Quaternion.identity);
			Instantiate(bossNoPortal[0], position, Quaternion.identity);

		}
		if(gameController.stage == 7)
		{
			Instantiate(boss[7], position, Quaternion.identity);
			Instantiate(bossNoPortal[0], position, Quaternion.identity);
			Instantiate(bossNoPortal[0], -position, Quaternion.identity);
			Instantiate(bossNoPortal[0], -position, Quaternion.identity);

		}
		if(gameController.stage == 8 )
		{
			Instantiate(boss[4], position, Quaternion.identity);

			Instantiate(bossNoPortal[2], position, Quaternion.identity);
			Instantiate(bossNoPortal[5], position, Quaternion.identity);
			Instantiate(bossNoPortal[1], -position, Quaternion.identity);
			Instantiate(bossNoPortal[0], -position, Quaternion.identity);

		}
		if(gameController.stage == 9 )
		{
			Instantiate(boss[4], position, Quaternion.identity);


			Instantiate(bossNoPortal[0], position, Quaternion.identity);
			Instantiate(bossNoPortal[0], position, Quaternion.identity);
			Instantiate(bossNoPortal[1], position, Quaternion.identity);
			Instantiate(bossNoPortal[5], position, Quaternion.identity);
			Instantiate(bossNoPortal[5], -position, Quaternion.identity);
			Instantiate(bossNoPortal[2], -position, Quaternion.identity);

		}
		if(gameController.stage == 10)
		{
			Instantiate(boss[4], position, Quaternion.identity);


			Instantiate(bossNoPortal[0], position, Quaternion.identity);
			Instantiate(bossNoPortal[0], position, Quaternion.identity);
			Instantiate(bossNoPortal[1], position, Quaternion.identity);
			Instantiate(bossNoPortal[1], position, Quaternion.identity);
			Instantiate(bossNoPortal[2], position, Quaternion.identity);
			Instantiate(bossNoPortal[5], -position, Quaternion.identity);
			Instantiate(bossNoPortal[3]	, -position, Quaternion.identity);

		}
		if(gameController.stage >= 11)
		{
			Instantiate(boss[4], position, Quaternion.identity);

			Instantiate(bossNoPortal[0], position, Quaternion.identity);
			Instantiate(bossNoPortal[0], position, Quaternion.identity);
			Instantiate(bossNoPortal[1], position, Quaternion.identity);
			Instantiate(bossNoPortal[1], position, Quaternion.identity);
			Instantiate(bossNoPortal[1], position, Quaternion.identity);
			Instantiate(bossNoPortal[2], -position, Quaternion.identity);
			Instantiate(bossNoPortal[2], -position, Quaternion.identity);
			Instantiate(bossNoPortal[5], -position, Quaternion.identity);
			Instantiate(bossNoPortal[3]	, -position, Quaternion.identity);

		}
	}


}
