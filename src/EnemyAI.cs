using UnityEngine;

/// <summary>
/// Chases the player inside its range trigger, then tints while charging and dashes toward the
/// player.
/// </summary>
public class EnemyAI : MonoBehaviour
{
    public float enemySpeed;

    public float attackRate;
    public float attackCharge;
    public float attackDuration;

    public float attackSpeed;

    Color startColor;
    SpriteRenderer sprite;
    bool attacking;

    float attackRateHolder;
    float attackChargeHolder;
    float attackDurationHolder;
    public GameObject enemyTrans;

    void Start()
    {
        // Starting values are kept so each attack cycle resets to the same timings.
        attackRateHolder = attackRate;
        attackChargeHolder = attackCharge;
        attackDurationHolder = attackDuration;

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
                // Timers only run while the player stays in range; leaving freezes them where they
                // are.
                attackRate -= Time.deltaTime;
                if(attackRate <= 0)
                {
                    attacking = true;
                    // Both attack sounds are played through the shared SFX singleton, which must
                    // exist in the scene.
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
                    // Blue drops from 1 to 0 over the charge, leaving the sprite yellow when the
                    // dash starts.
                    sprite.color = new Color(1, 1, attackCharge/attackChargeHolder);
                    attackCharge -= Time.deltaTime;
                }

                //Starts the attack duration. charges up and past that speed toward player. 
                //After that duration is finished. Will reset all charge. Acts like dash.
                if (attackCharge <= 0)
                {
                    // The sound is started again only once it has finished.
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
                        attacking = false;
                    }
                    // The last dash step still runs on the frame the timers reset.
                    AttackPlayer(other, attackSpeed);
                    sprite.color = startColor;
                }
            }
        }
    }
    
    //Moves towards the player's position, but a little bit past as the speed is a big number. Like a dash.
    void AttackPlayer(Collider2D player, float _attackSpeed)
    {
        // _attackSpeed is a lerp fraction per call: 0.1 covers a tenth of the remaining distance
        // each step.
        enemyTrans.transform.position = Vector3.Lerp(enemyTrans.transform.position, player.transform.position, _attackSpeed);
    }

    //Moves enemy towards player's position, simple if statements.
    void MoveEnemy(Collider2D col, float speed)
    {
        // This range trigger moves with enemyTrans, so the vertical step starts from the horizontal
        // one; equal coordinates count as down or left.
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
