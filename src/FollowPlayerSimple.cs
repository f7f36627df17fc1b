using UnityEngine;

/// <summary>
/// Camera follow that leans toward the direction held on keys, joystick or D-pad.
/// </summary>
public class FollowPlayerSimple : MonoBehaviour
{

    public GameObject target;
    public float followSpeed = 5f;

    Vector3 targetPos;

    public float offsetY = 3;
    public float offsetX = 3;

    public float interpVelocity;

    Vector3 offsetPos;
    public float offsetLerpSpeed;

    public Joystick joystick;
    public DPadController dPad;


    void FixedUpdate()
    {
        if (target)
        {
            Vector3 posNoZ = transform.position;
            posNoZ.z = 0;

            Vector3 targetDirection = (target.transform.position - posNoZ);
            // Speed grows with distance, so a far camera catches up faster; 2 units at speed 5
            // gives 10 per second.
            interpVelocity = targetDirection.magnitude * followSpeed;

            //Lerps towards the player
            targetPos = transform.position + (targetDirection.normalized * interpVelocity * Time.deltaTime);
            targetPos = targetPos + OffsetCamera(targetPos);

            // A fixed 0.25 lerp each physics step smooths the move on top of the speed.
            transform.position = Vector3.Lerp(transform.position, targetPos, 0.25f);
        }
    }

    /// <summary>
    /// Both joystick and dPad must be assigned or every call throws.
    /// </summary>
    Vector3 OffsetCamera(Vector3 targetPos)
    {
        //If player went right. Moves camera a bit to the right.
        if (Input.GetKey("right") || Input.GetKey("d") || joystick.Horizontal > 0.1f || dPad.horizontal == 1)
            offsetPos = Vector3.Lerp(offsetPos, new Vector3(offsetX, 0 , 0), offsetLerpSpeed);

        //If player went left. Moves camera a bit to the left.
        if (Input.GetKey("left") || Input.GetKey("a") || joystick.Horizontal < -0.1f || dPad.horizontal == -1)
            offsetPos = Vector3.Lerp(offsetPos, new Vector3(-offsetX, 0, 0), offsetLerpSpeed);

        //If player went up. Moves camera a bit to the top.
        if (Input.GetKey("up") || Input.GetKey("w") || joystick.Vertical > 0.1f || dPad.vertical == 1)
            offsetPos = Vector3.Lerp(offsetPos, new Vector3(0, offsetY, 0), offsetLerpSpeed);

        //If player went down. Moves camera a bit to the bottom.
        if (Input.GetKey("down") || Input.GetKey("s") || joystick.Vertical < -0.1f || dPad.vertical == -1)
            offsetPos = Vector3.Lerp(offsetPos, new Vector3(0, -offsetY, 0), offsetLerpSpeed);

        //If nothing is held reset back to zero. so it goes back to the player.
        if(!Input.GetKey("right") && !Input.GetKey("d") && 
            !Input.GetKey("left") && !Input.GetKey("a") && 
            !Input.GetKey("up") && !Input.GetKey("w") && 
            !Input.GetKey("down") && !Input.GetKey("s")&&
             dPad.horizontal == 0 && dPad.vertical == 0 &&
             joystick.Vertical == 0 && joystick.Horizontal == 0)
            offsetPos = Vector3.zero;

        return offsetPos;
    }
}
