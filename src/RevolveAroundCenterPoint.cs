/*
 * Orbits the object around center at a fixed radius; with no center assigned it never moves.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RevolveAroundCenterPoint : MonoBehaviour


{

	public Transform center;
	public Vector3 axis = Vector3.up;
	public Vector3 desiredPosition;
	public float radius = 2.0f;
	public float radiusSpeed = 0.5f;
	public float rotationSpeed = 80.0f;

	void Start()
	{
		if(center)
		{
			transform.position = (transform.position - center.position).normalized * radius + center.position;

		}
	}

	void Update()
	{
		if(center)
		{
		transform.RotateAround (center.position, axis, rotationSpeed * Time.deltaTime);
		desiredPosition = (transform.position - center.position).normalized * radius + center.position;
		// RotateAround turns by rotationSpeed degrees per second, then MoveTowards pulls any drift
		// back onto the radius at radiusSpeed units per second.
		transform.position = Vector3.MoveTowards(transform.position, desiredPosition, Time.deltaTime * radiusSpeed);
		}
	
	}



}
