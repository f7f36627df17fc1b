using UnityEngine;

/// <summary>
/// UI hook that erases every saved preference, including the music mute choice.
/// </summary>
public class DeletePlayerPrefs : MonoBehaviour
{
    //Delete all player preferences. 
    public void DeleteAllPlayerPrefs()
    {
        PlayerPrefs.DeleteAll();
    }
}
