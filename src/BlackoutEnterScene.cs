using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades a full black overlay to clear over timer seconds when the scene starts.
/// </summary>
public class BlackoutEnterScene : MonoBehaviour
{
    Image blackout;
    public float timer = 4;
    float timerHolder;
    bool enter;

    void Start()
    {
        //Sets the variables
        blackout = GetComponent<Image>();
        timerHolder = timer;
        enter = true;
        blackout.color = new Color(0, 0, 0, 1);
    }

    void FixedUpdate()
    {
        //Controls the fading effect. It decreases the timer. Fadint out.
        if (enter)
        {
            // Alpha is remaining time over the starting time; with 4 seconds, alpha is 0.5 after 2
            // seconds.
            blackout.color = new Color(0, 0, 0, timer / timerHolder);
            timer -= Time.deltaTime;
        }

        //Stops the timer. Stops the fade. 
        if (timer <= 0)
        {
            // Clamping at zero stops the fade and keeps the overlay fully clear.
            enter = false;
            timer = 0;
        }
    }
}
