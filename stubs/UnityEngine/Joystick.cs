// Stand-in for the on-screen joystick asset: the host sets Horizontal and Vertical (the touch drag).
using UnityEngine;

public class Joystick : MonoBehaviour
{
    public float Horizontal;
    public float Vertical;
}
