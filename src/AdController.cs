/*
 * Forwards a call to the WatchAd component on the object tagged Ad to show a rewarded video with a
 * fixed zone string.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

//Attach watch ad script
public class AdController : MonoBehaviour
{
    WatchAd watchAd;

    void Start()
    {
        // Start must run before WatchAd is called, since only this sets the reference.
        watchAd = GameObject.FindGameObjectWithTag("Ad").GetComponent<WatchAd>();
    }

    public void WatchAd()
    {
        watchAd.ShowAd("rewardedVideoZone ");
        if(watchAd!= null)
        {
            Debug.Log("Showing adss...............And not null!!!!!!!!!!!!!!!!!!!!");
        }        
    }
}
