/*
 * Works as a background-music mute toggle pressed by trigger contact: any 2D collider entering
 * flips BGMSingleton's paused flag and saves it under the MuteBGM key, which Start loads back. A
 * Laser contact is also destroyed and flashes the button in hitColor. Update shows the check
 * object only while music is unpaused.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGMVolumeTrigger : MonoBehaviour
{
    public bool volumeOff;
    Image buttonImage;
    public GameObject check;
    public Color hitColor;
    public Color normalColor;
    bool hit;
    BGMSingleton bGMSingleton;
    float timer = 0.1f;

    void Start()
    {
        buttonImage = GetComponent<Image>();
        bGMSingleton = GameObject.FindGameObjectWithTag("BGM").GetComponent<BGMSingleton>();

        if (PlayerPrefs.GetInt("MuteBGM") == 1)
        {
            bGMSingleton.paused = true;
        }
        else
        {
            bGMSingleton.paused = false;
        }

        foreach (AudioSource bg in bGMSingleton.bgm)
        {
            if (bg.volume > 0)
            {
                volumeOff = false;
                break;
            }
        }

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Laser")
        {
            hit = true;
            Destroy(collision.gameObject);
        }

        // This toggle runs for every entering collider, not only for lasers.
        if (!bGMSingleton.paused)
        {
            PlayerPrefs.SetInt("MuteBGM", 1);
            bGMSingleton.paused = true;
        }
        else
        {
            PlayerPrefs.SetInt("MuteBGM", 0);
            bGMSingleton.paused = false;
        }
    }

    private void Update()
    {
        if(hit)
        {
            buttonImage.color = hitColor;
            timer -= Time.deltaTime;
        }

        // The timer counts down only while hit, so the colour returns about 0.1 seconds after a
        // flash starts, and the timer is refilled.
        if(timer <= 0)
        {
            buttonImage.color = normalColor;
            hit = false;
            timer = 0.1f;
        }


        if(bGMSingleton.paused)
        {
            check.SetActive(false);
        }
        else
        {
            check.SetActive(true);
        }
    }

}
