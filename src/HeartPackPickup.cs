/*
 * A spinning pickup. When the player touches it, it plays a sound, adds healthValue to the shared
 * health, redraws the hearts and removes itself.
 */
using UnityEngine;

public class HeartPackPickup : MonoBehaviour {
    public int healthValue;
    private GameController gameController;
    private HeartsController hearts;

    void Start()
    {
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        hearts = GameObject.FindGameObjectWithTag("Hearts").GetComponent<HeartsController>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            MainSFXControllerScript.sFXSingleton.audioClips[9].Play();
            // Health is raised to at most 9; the pack is destroyed either way.
            if (gameController.health < 9)
            {
                gameController.health += healthValue;
                // Example: health 8 plus a healthValue of 3 gives 11, which is cut back to 9.
                if (gameController.health > 9)
                {
                    gameController.health = 9;
                }

                hearts.UpdateHeartsController();
            }
           
            
            Destroy(gameObject);
        }
    }


    /// <summary>
    /// Turns the pickup 0.75 degrees about the y axis each physics step, so its spin rate follows
    /// the fixed timestep.
    /// </summary>
    void FixedUpdate()
    {
        transform.Rotate(0f, 0.75f, 0f);
    }
}
