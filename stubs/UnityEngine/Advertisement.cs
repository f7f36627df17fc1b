// Stand-in for the ad service (UnityEngine.Advertisements): no ads are served here; Show prints
// which placement would have been shown.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show(string placementId)
        {
            Debug.Log("Ad shown: " + placementId);
        }
    }
}
