/*
 * A text button that closes the options view when shot, by clearing OptionsOpen on both animators.
 * It does this only if the main animator reports the view as open. The text shows hitColor for 0.2
 * seconds afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsExit : MonoBehaviour {
    public Animator mainScreenAnim;
    public Animator optionsScreenAnim;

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

            // Because of this check, a hit while options are closed destroys the laser and flashes
            // the text but leaves the animators unchanged.
            if (mainScreenAnim.GetBool("OptionsOpen"))
            {
                mainScreenAnim.SetBool("OptionsOpen", false);
                optionsScreenAnim.SetBool("OptionsOpen", false);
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
