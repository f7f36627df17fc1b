/*
 * A text button that closes the high-score view when shot. If the main screen is in its Highscore
 * state, it clears the Highscore and OptionsOpen flags on both animators and hides the high-score
 * panel. Like the other menu buttons, it shows hitColor for 0.2 seconds after a hit.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighscoreExitMainScreen : MonoBehaviour {
    public Animator mainScreenAnim;
    public Animator optionsScreenAnim;
    public GameObject highscoreGet;
    public Color hitColor;
    public Color normalColor;

    private Text text;
    private bool hit;
    private float timer = 0.2f;


    void Start () {
        text = GetComponent<Text>();
	}

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Laser")
        {
            Destroy(collision.gameObject);
            hit = true;

            // Only the main animator's flag is read, because the button that opens this view sets
            // the flag on both animators together.
            if (mainScreenAnim.GetBool("Highscore"))
            {
                mainScreenAnim.SetBool("Highscore", false);
                optionsScreenAnim.SetBool("Highscore", false);
                optionsScreenAnim.SetBool("OptionsOpen", false);
                mainScreenAnim.SetBool("OptionsOpen", false);

                highscoreGet.SetActive(false);
            }
        }
        
    }

    void Update () {
        if (hit)
        {
            text.color = hitColor;
            timer -= Time.deltaTime;
        }
        if (timer <= 0)
        {
            text.color = normalColor;
            hit = false;
            timer = 0.2f;
        }
    }
}
