using UnityEngine;
using UnityEngine.UI;

//Not using this. Grabbed controller from player, but left it here just in case.
public class FireButton : MonoBehaviour
{
    PlayerController playerController;

    void Start()
    {
        if (GameObject.FindGameObjectWithTag("Player"))
        {
            playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        }
    }
}
