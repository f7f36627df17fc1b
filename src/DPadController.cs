using UnityEngine;
using UnityEngine.UI;

//Grab to the DPad to control the player as well.
public class DPadController : MonoBehaviour
{
    /// <summary>
    /// Touch D-pad state read by other scripts; buttons are ordered up, down, left, right.
    /// </summary>
    public Color normalColor;
    public Color selectedColor;

    public Image[] buttons;

    public int horizontal;
    public int vertical;

    //Button methods. Sets horizontal/vertical and changes color of button. 
    //Off methods reset the value of the controller. 
    public void UpButton()
    {
        vertical = 1;
        buttons[0].color = selectedColor;
    }

    public void UpButtonOff()
    {
        vertical = 0;
        buttons[0].color = normalColor;
    }


    public void DownButton()
    {
        vertical = -1;
        buttons[1].color = selectedColor;
    }

    public void DownButtonOff()
    {
        vertical = 0;
        buttons[1].color = normalColor;
    }


    public void LeftButton()
    {
        horizontal = -1;
        buttons[2].color = selectedColor;
    }

    public void LeftButtonOff()
    {
        horizontal = 0;
        buttons[2].color = normalColor;
    }


    public void RightButton()
    {
        horizontal = 1;
        buttons[3].color = selectedColor;
    }

    public void RightButtonOff()
    {
        horizontal = 0;
        buttons[3].color = normalColor;
    }
}
