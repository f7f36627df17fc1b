using UnityEngine;

//Checks if mobile for android.
public class CheckForMobile : MonoBehaviour
{
    /// <summary>
    /// mobile is always true, so the object is never destroyed.
    /// </summary>
    bool mobile;

    void Start()
    {
        //Sets mobile variable and sets to true
        mobile = true;

        //If not mobile 
        if (!mobile)
        {
            Destroy(this.gameObject);
        }
    }
}
