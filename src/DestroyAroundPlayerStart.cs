using UnityEngine;

/// <summary>
/// Lives 0.1 seconds and removes every enemy that touches its trigger in that time.
/// </summary>
public class DestroyAroundPlayerStart : MonoBehaviour
{
    float timer = 0.1f;

    void Update()
    {
        //While in play mode, if player has entered, and gone through the check of the next level, 
        //then have 0.1 seconds to destroy any trigger checks.
        timer -= Time.deltaTime;

        //Destroys stuff before it
        if (timer <= 0)
        {
            Destroy(this.gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Enemy")
        {
            Destroy(other.gameObject);
        }
    }
}
