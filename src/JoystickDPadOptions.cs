/*
 * An options button that switches between joystick and d-pad controls when shot. The choice is
 * saved in PlayerPrefs under Joystick, with 0 for d-pad and 1 for joystick; d-pad is used when the
 * key is missing. The choice is shown in the label and applied by JoystickDPadSwitch, which reads
 * the same key. A hit also tints the button image for 0.1 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoystickDPadOptions : MonoBehaviour {
    public Color hitColor;
    public Color normalColor;
    private Image buttonImage;
    public Text joystickDPadText;
    /// <summary>
    /// Copy of the saved choice, flipped on each hit.
    /// </summary>
    private bool joystick;
    private bool hit;
    private float timer = 0.1f;
    public JoystickDPadSwitch joystickDPadSwitch;


    // Use this for initialization
    void Start () {
        buttonImage = GetComponent<Image>();

        // Reads the same key as JoystickDPadSwitch.Start, so the label matches the control shown
        // when the scene starts.
        if (PlayerPrefs.GetInt("Joystick", 0) == 0)
        {
            joystick = false;
            joystickDPadText.text = " d-pad";
            Debug.Log("D-Pad Chosen");
        }
        else
        {
            joystick = true;
            joystickDPadText.text = "joystick";
            Debug.Log("Joystick Chosen");
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Laser")
        {
            hit = true;

            Destroy(collision.gameObject);

            // The preference is saved before ChangeController runs, because that method decides
            // from PlayerPrefs and not from this field.
            if (joystick)
            {
                joystick = false;
                PlayerPrefs.SetInt("Joystick", 0);
                joystickDPadText.text = " d-pad";

                Debug.Log("D-Pad Chosen");
            }
            else
            {
                joystick = true;
                PlayerPrefs.SetInt("Joystick", 1);
                joystickDPadText.text = "joystick";

                Debug.Log("Joystick Chosen");
            }

            joystickDPadSwitch.ChangeController();

        }
        
    }

    // Update is called once per frame
    void Update () {
		if(hit == true)
        {
            buttonImage.color = hitColor;
            timer -= Time.deltaTime;
        }
        if(timer <= 0)
        {
            buttonImage.color = normalColor;
            hit = false;
            timer = 0.1f;
        }
	}
}
