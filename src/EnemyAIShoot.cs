using UnityEngine;

/// <summary>
/// Same chase and charge cycle as EnemyAI, but it fires projectiles during the attack window
/// instead of dashing.
/// </summary>
public class EnemyAIShoot : MonoBehaviour
{
    public float enemySpeed;
    public float attackRate;
    public float attackCharge;
    public float attackDuration;

    public float projectileFireRate;

    public GameObject projectile;
    public GameObject secondaryProjectile;

    public int extraProjectiles;
    public bool secondaryProjectileOnExtra;
    public Transform[] extraProjectileTransforms;

    Color startColor;
    SpriteRenderer sprite;
    bool attacking;

    float attackRateHolder;
    float attackChargeHolder;
    float attackDurationHolder;
    float projectileFireRateHolder;

    public GameObject enemyTrans;

    void Start()
    {
        // Starting values are stored so every attack cycle resets to the same timings.
        attackRateHolder = attackRate;
        attackChargeHolder = attackCharge; 
        attackDurationHolder = attackDuration;

        projectileFireRateHolder = projectileFireRate;

        sprite = GetComponentInParent<SpriteRenderer>();
        startColor = sprite.color;

    }

    private void OnTriggerStay2D(Collider2D other)
    {
        //If enemy collier and range collider gets found.
        if (other.tag == "Player")
        {
            //What enemy will do if gets within reach of player.

            //If not in attacking mode. Countdown to attack, and move towards position of player.
            if (!attacking)
            {
                // Timers only advance while the player is inside the trigger.
                attackRate -= Time.deltaTime;
                if (attackRate <= 0)
                {
                    attacking = true;
                    MainSFXControllerScript.sFXSingleton.audioClips[4].Play();
                }
                MoveEnemy(other, enemySpeed);
            }

            //If about to attack, charge up.
            if (attacking)
            {
                //Once attack charge ataches to zero. Turn color back to normal, and attack the player
                if (attackCharge > 0)
                {
                    // The sprite shifts from white toward yellow as the charge runs out.
                    sprite.color = new Color(1, 1, attackCharge / attackChargeHolder);
                    attackCharge -= Time.deltaTime;
                }

                //Starts the attack duration. charges up and past that speed toward player. 
                //After that duration is finished. Will reset all charge. Acts like dash.
                if (attackCharge <= 0)
                {
                    // The attack sound is started again only once it has finished.
                    if (!MainSFXControllerScript.sFXSingleton.audioClips[5].isPlaying)
                    {
                        MainSFXControllerScript.sFXSingleton.audioClips[5].Play();
                    }
                    attackDuration -= Time.deltaTime;
                    if (attackDuration <= 0)
                    {                    
                        attackDuration = attackDurationHolder;
                        attackCharge = attackChargeHolder;
                        attackRate = attackRateHolder;
                        // AttackPlayer still runs on the reset frame, so one more shot can fire as
                        // the cycle ends.
                        attacking = false;
                    }
                    AttackPlayer(other);
                    sprite.color = startColor;
                }
            }
        }
    }


    void AttackPlayer(Collider2D player)
    {
        //Countdown to fire projectile. Then when timer is zero fire the projectile.
        if (projectileFireRate > 0)
        {
            projectileFireRate -= Time.deltaTime;
        }

        if (projectileFireRate <= 0)
        {
            Instantiate(projectile, transform.position, Quaternion.identity);
            MainSFXControllerScript.sFXSingleton.audioClips[11].Play();
            projectileFireRate = projectileFireRateHolder;

            // extraProjectiles 1 uses extraProjectileTransforms[0], 2 or more also uses [1]; the
            // array must be that long.
            if(extraProjectiles >= 1)
            {
                if(secondaryProjectileOnExtra)
                {
                    Instantiate(secondaryProjectile, extraProjectileTransforms[0].position, Quaternion.identity);
                }
                else
                {
                    Instantiate(projectile, extraProjectileTransforms[0].position, Quaternion.identity);
                }
            }

            if(extraProjectiles >=2)
            {
                if(secondaryProjectileOnExtra)
                {
                    Instantiate(secondaryProjectile, extraProjectileTransforms[1].position, Quaternion.identity);
                }
                else
                {
                    Instantiate(projectile, extraProjectileTransforms[1].position, Quaternion.identity);
                }
            }
        }
    }

    //Calculates simple x,y of player position to x,y of this objects position. To determine where the player is.
    void MoveEnemy(Collider2D col, float speed)
    {

        // This range trigger moves with enemyTrans, so the vertical move starts from the horizontal
        // one.
        if (col.transform.position.x - transform.position.x > 0)
        {
            enemyTrans.transform.position = new Vector3(transform.position.x + speed, transform.position.y, 0);
        }
        if (col.transform.position.x - transform.position.x <= 0)
        {
            enemyTrans.transform.position = new Vector3(transform.position.x - speed, transform.position.y, 0);
        }

        if (col.transform.position.y - transform.position.y > 0)
        {
            enemyTrans.transform.position = new Vector3(transform.position.x, transform.position.y + speed, 0);
        }
        if (col.transform.position.y - transform.position.y <= 0)
        {
            enemyTrans.transform.position = new Vector3(transform.position.x, transform.position.y - speed, 0);
        }
    }
}
