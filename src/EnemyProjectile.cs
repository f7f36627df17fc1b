using UnityEngine;
using DigitalRuby.LightningBolt;

/// <summary>
/// Launched once toward the player's position at spawn, and given a random colour when at least
/// three colours are set.
/// </summary>
public class EnemyProjectile : MonoBehaviour
{
    public float projectileSpeed = 1;
    public Color[] colors;
    Rigidbody2D rig;
    GameObject player;
    SpriteRenderer sprite;
    int colorIndex;

    void Start()
    {
        //Sets rigidbody, and then gets player from the current scene. Calcs angle towards player. 
        //Add speed and force to move towards player.
        rig = GetComponent<Rigidbody2D>();
        sprite = GetComponent<SpriteRenderer>();

        // Only the first three colours are ever picked.
        if (colors.Length >= 3)
        {
            ChangeColor();
        }

        // With no player in the scene no force is applied and the projectile stays still.
        if (GameObject.FindGameObjectWithTag("Player"))
        {
            player = GameObject.FindGameObjectWithTag("Player");
            Vector3 direction = new Vector3(player.transform.position.x - transform.position.x, player.transform.position.y - transform.position.y, 00);
            direction.Normalize();
            // A single AddForce, so projectileSpeed sets the launch impulse and no steering
            // follows.
            rig.AddForce(direction * projectileSpeed);

        }
    }



    void ChangeColor()
    {
        //Gets random index from array, and then sets index for colors array.
        //Changes the sprite color to the color.
        colorIndex = Random.Range(0, 3);

        if (colorIndex == 0)
        {
            sprite.color = colors[colorIndex];
        }

        if (colorIndex == 1)
        {
            sprite.color = colors[colorIndex];
        }

        if (colorIndex == 2)
        {
            sprite.color = colors[colorIndex];
        }

    }
}
