/*
 * Keeps a slider showing the sound-effect volume, read each frame from the first AudioSource of
 * the SFX-tagged controller. It looks up the controller again if the reference has gone missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainSFXOptionsSlider : MonoBehaviour {
    private Slider sFXSlider;
    private MainSFXControllerScript sFXController;

	// Use this for initialization
	void Start () {
        sFXSlider = GetComponent<Slider>();
        sFXController = GameObject.FindGameObjectWithTag("SFX").GetComponent<MainSFXControllerScript>();
    }
	
	// Update is called once per frame
	void Update () {
        if (sFXController == null)
        {
            sFXController = GameObject.FindGameObjectWithTag("SFX").GetComponent<MainSFXControllerScript>();
        }
        else
        {
            // The first source stands for all of them, because the volume buttons change every
            // source by the same step.
            sFXSlider.value = sFXController.audioClips[0].volume;
        }
	}
}
