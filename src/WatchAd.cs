using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the ad for the given zone through the ad service.
/// </summary>
public class WatchAd : MonoBehaviour
{
    public void ShowAd(string zone)
    {
        Advertisement.Show(zone);
    }
}
