/*
 * Opens the options view when a laser hits it, by setting OptionsOpen on both animators if the
 * main one is not already open; every hit destroys the laser.
 */
using UnityEngine;

public class OptionsLaserHit : MonoBehaviour {
    public Animator mainScreenAnim;
    public Animator optionsScreenAnim;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Laser")
        {
            Destroy(collision.gameObject);

            if (!mainScreenAnim.GetBool("OptionsOpen"))
            {
              
                mainScreenAnim.SetBool("OptionsOpen", true);
                optionsScreenAnim.SetBool("OptionsOpen", true);
            }
        }
    }
}
