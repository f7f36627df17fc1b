/*
 * Shows either the joystick object or the d-pad object, based on the saved Joystick preference. It
 * does this at start and again each time ChangeController is called after the preference changes.
 */
using UnityEngine;

public class JoystickDPadSwitch : MonoBehaviour {
    public GameObject joystick;
    public GameObject dPad;
	// Use this for initialization
	void Start () {
		    if(PlayerPrefs.GetInt("Joystick", 0) == 0)
        {
            joystick.SetActive(false);
            dPad.SetActive(true);
        }
        else
        {
            joystick.SetActive(true);
            dPad.SetActive(false);
        }
	}

    /// <summary>
    /// Makes the same decision as Start: a stored 0, or no stored key, means d-pad.
    /// </summary>
    public void ChangeController()
    {
        if (PlayerPrefs.GetInt("Joystick", 0) == 0)
        {
            joystick.SetActive(false);
            dPad.SetActive(true);
        }
        else
        {
            joystick.SetActive(true);
            dPad.SetActive(false);
        }
    }
}
