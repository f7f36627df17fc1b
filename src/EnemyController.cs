using UnityEngine;

/// <summary>
/// Takes one health per laser, flashes hitColor for hitTimer seconds, and on death awards exp and
/// score, spawns effects and drops.
/// </summary>
public class EnemyController : MonoBehaviour
{
    public int health = 1;
    public float scoreValue = 25;
    public float hitTimer = 0.5f;
    public float exp;
    public Color color;
    float timerHolder;
    public Color hitColor;
    public GameObject particleExplosion;
    public GameObject itemDrop;
    bool itemDropped;
    SpriteRenderer sprite;
    bool hit;
    
    GameController gameController;

    // Start is called before the first frame update
    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
        // hitTimer's starting value is kept so every hit flashes for the same time.
        timerHolder = hitTimer;
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    }

    // Update is called once per frame
    void Update()
    {
        //Time for flicker when hit. To show that the combat is happening.
        if(hit)
        {
            hitTimer -= Time.deltaTime;
            sprite.color = hitColor;
            if(hitTimer <= 0)
            {
                hitTimer = timerHolder;
                hit = false;
                sprite.color = color;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        //If laser shots player. Reduce enemy health by 1. Play sound. Destroy laser.
        if (other.tag == "Laser")
        {
            MainSFXControllerScript.sFXSingleton.audioClips[2].Play();
            Destroy(other.gameObject);
            health--;
            // Each hit is worth 1 score, even the killing hit.
            gameController.score += 1;
            hit = true;
            hitTimer = timerHolder;

            //If health is zero kill enemy. Play sound, and drop item if exists. 
            if (health == 0)
            {
                MainSFXControllerScript.sFXSingleton.audioClips[3].Play();

                //Gives EXP if player is in scene.
                if (GameObject.FindGameObjectWithTag("Player"))
                {
                    gameController.exp += exp;
                    gameController.score += scoreValue;
                }

                //Instantiates Particle Killing
                Instantiate(particleExplosion, transform.position, Quaternion.identity);

                if (itemDrop && !itemDropped)
                {
                    Instantiate(itemDrop, transform.position, Quaternion.identity);
                    itemDropped = true;
                    Debug.Log("PortalOpened");
                }

                //Destroys this enemy after EXP is grabbed.
                Destroy(this.gameObject);
            }
        }

    }
}
