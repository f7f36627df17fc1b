using UnityEngine;

/// <summary>
/// Pickup that adds hearts on contact with the player and then removes itself.
/// </summary>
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
            // Health below 9 still gains the full value, so health can exceed 9; the pack is
            // destroyed either way.
            if (gameController.health < 9)
            {
                gameController.health += healthValue;

                hearts.UpdateHeartsController();
            }
           
            
            Destroy(gameObject);
        }
    }


    void FixedUpdate()
    {
        transform.Rotate(0f, 0.75f, 0f);
    }
}
