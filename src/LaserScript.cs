/*
 * Moves a laser by laserSpeed each physics step along one of four axes, chosen from its z
 * rotation, and destroys it once timerToDestroy has counted down to zero.
 */
using UnityEngine;

public class LaserScript : MonoBehaviour {
    public float laserSpeed;
    public float timerToDestroy = 0.3f;
	// Use this for initialization
	void Start () {


    }

    void Update()
    {
        timerToDestroy -= Time.deltaTime;
        if(timerToDestroy <= 0)
        {
            Destroy(gameObject);
        }
    }
	
	// Update is called once per frame
	void FixedUpdate () {
        // Only the exact angles 0, 90, 180 and 270 move the laser: 0 moves it up, 180 down, 270
        // right and 90 left. Any other angle leaves it in place until the timer destroys it.
        if (transform.eulerAngles.z == 0)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + laserSpeed, 0);
        }
        if(transform.eulerAngles.z == 180)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y - laserSpeed, 0);
        }
        if(transform.eulerAngles.z == 270)
        {
            transform.position = new Vector3(transform.position.x + laserSpeed, transform.position.y, 0);
        }
        if(transform.eulerAngles.z == 90)
        {
            transform.position = new Vector3(transform.position.x - laserSpeed, transform.position.y, 0);
        }

    }
}
