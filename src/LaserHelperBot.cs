/*
 * Turns a laser to face its direction of travel once, using the velocity it already has when Start
 * runs.
 */
using UnityEngine;

public class LaserHelperBot : MonoBehaviour {
    private Rigidbody2D rig;
    void Start () {
        rig = GetComponent<Rigidbody2D>();

        Vector2 v = rig.velocity;
        float angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
        // Subtracting 90 lines the sprite's up axis with the velocity; for example, a laser moving
        // right at 0 degrees gets a rotation of -90.
        angle -= 90;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

    }


}
