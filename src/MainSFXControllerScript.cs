/*
 * Holds the shared sound-effect AudioSources. The first instance is kept across scene loads and
 * stored in sFXSingleton; later copies destroy themselves.
 */
using UnityEngine;

public class MainSFXControllerScript : MonoBehaviour {
    public static MainSFXControllerScript sFXSingleton;

    /// <summary>
    /// Effects are played by index into this array, so the order of its entries matters.
    /// </summary>
    public AudioSource[] audioClips;

    void Start()
    {
        if (sFXSingleton == null)
        {
            DontDestroyOnLoad(this.gameObject);
            sFXSingleton = this;
        }
        else if (sFXSingleton != this)
        {
            Destroy(this.gameObject);
        }
    }
}
