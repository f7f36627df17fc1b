/*
 * Shows one heart object per point of the shared health. UpdateHeartsController hides every heart
 * and then enables the first health entries, so it must be called again after each health change.
 */
using UnityEngine;

public class HeartsController : MonoBehaviour {
    public GameObject[] hearts;
    private GameController gameController;

    void Start()
    {
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        UpdateHeartsController();
    }

    public void UpdateHeartsController()
    {
        foreach(GameObject heart in hearts)
        {
            heart.SetActive(false);
        }

        // With health 3, only hearts[0] to hearts[2] end up active.
        for(int i = 0; i < gameController.health; i++)
        {
            hearts[i].SetActive(true);
        }
       
    }
}
