using UnityEngine;
using DigitalRuby.LightningBolt;

/// <summary>
/// Thrown toward the player, then after timeForWhip seconds pushed back with four times the force.
/// </summary>
public class EnemyWhip : MonoBehaviour
{
    public float projectileSpeed = 1;
    public float timeForWhip = 1;

    bool whipped;
    Rigidbody2D rig;
    GameObject player;
    Vector3 dir;

    void Start()
    {
        //Sets rigidbody, and then gets player from the current scene. Calcs angle towards player. 
        //Add speed and force to move towards player.
        rig = GetComponent<Rigidbody2D>();

        if (GameObject.FindGameObjectWithTag("Player"))
        {
            player = GameObject.FindGameObjectWithTag("Player");
            dir = new Vector3(player.transform.position.x - transform.position.x, player.transform.position.y - transform.position.y, 00);
            // dir is stored to reverse the push later; it stays zero if no player was found.
            dir.Normalize();
            rig.AddForce(dir * projectileSpeed);

        }
    }

    // Update is called once per frame
    void Update()
    {
        //Countdown, then within whip mechanic. 
        //reverse the force to go the other way
        //Amplify the force of the which back multiply by 4.
        if(timeForWhip > 0)
        {
            timeForWhip -= Time.deltaTime;
        }

        if(timeForWhip <= 0 && !whipped)
        {
            whipped = true;
            // The first push is cancelled and three times it remains, so the whip returns faster
            // than it left.
            rig.AddForce(-dir * projectileSpeed * 4);
        }
    }
}
