using UnityEngine;

/// <summary>
/// mobile is always set to true here, so this object is never deactivated.
/// </summary>
public class CheckAndDisableMobile : MonoBehaviour
{
    bool mobile;

    GameObject mobileJoystick;

    void Start()
    {
        //Sets varaibles
        mobileJoystick = this.gameObject;

        //if mobile is needed set to true
        mobile = true;

        //If not mobile
        if(!mobile)
        {
            //Turn off mobiles
            mobileJoystick.SetActive(false);
        }
    }

}
