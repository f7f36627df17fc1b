/*
 * A button that, when shot, raises or lowers every sound-effect source's volume by 0.1, depending
 * on volumeUp. It then saves the first source's volume under SFXVolume. At start it applies the
 * saved value, or 1 if none is saved, to every source. The button image shows hitColor for 0.1
 * seconds after each hit.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainSFXVolumeTrigger : MonoBehaviour {
    public bool volumeUp;
    public Color hitColor;
    public Color normalColor;
    private MainSFXControllerScript mainSFX;
    private bool hit;
    private Image buttonImage;
    private float timer = 0.1f;

    // Use this for initialization
    void Start () {
        mainSFX = GameObject.FindGameObjectWithTag("SFX").GetComponent<MainSFXControllerScript>();
        buttonImage = GetComponent<Image>();

        foreach (AudioSource audioSource in mainSFX.audioClips)
        {
            audioSource.volume = PlayerPrefs.GetFloat("SFXVolume", 1f);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Laser")
        {
            Destroy(collision.gameObject);
            hit = true;

            if (!volumeUp) 
            {
                foreach (AudioSource audioSource in mainSFX.audioClips)
                {
                    // AudioSource.volume is kept within 0 to 1, so a raise from 0.95 gives 1, not
                    // 1.05, and the saved value stays in range.
                    audioSource.volume -= 0.1f;
                }

            }
            else
            {
                foreach (AudioSource audioSource in mainSFX.audioClips)
                {
                    audioSource.volume += 0.1f;
                }

            }

            // Saving one source is enough, because all of them were set to the same start value
            // and then moved by the same step.
            PlayerPrefs.SetFloat("SFXVolume", mainSFX.audioClips[0].volume);

        }

    }

    // Update is called once per frame
    void Update () {
        if (hit == true)
        {
            buttonImage.color = hitColor;
            timer -= Time.deltaTime;
        }
        if (timer <= 0)
        {
            buttonImage.color = normalColor;
            hit = false;
            timer = 0.1f;
        }
    }
}
