/*
 * A menu text that works as a button when shot. A laser hit destroys the laser, shows the
 * high-score panel, refreshes its text and sets the Highscore flag on both screen animators. The
 * text then shows hitColor for 0.2 seconds before it goes back to normalColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetHighscoreList : MonoBehaviour {
    public Color hitColor;
    public Color normalColor;
    public GameObject highscoreGet;
    public Animator mainScreenAnim;
    public Animator optionsScreenAnim;

    private Text text;
    private bool hit;
    private float timer = 0.2f;

    void Start () {
        text = GetComponent<Text>();
	}

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Laser")
        {
            Destroy(collision.gameObject);
            hit = true;

            highscoreGet.SetActive(true);
            highscoreGet.GetComponent<SetHighScoreText>().SetText();
            mainScreenAnim.SetBool("Highscore", true);
            optionsScreenAnim.SetBool("Highscore", true);
        }
            
    }

    /// <summary>
    /// The timer counts down only while hit is set; when it runs out, the colour, flag and timer
    /// are all reset for the next hit.
    /// </summary>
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
