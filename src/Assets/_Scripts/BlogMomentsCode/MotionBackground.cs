/*
 * Moves the background with device tilt. Each frame it shifts the local position opposite to the
 * accelerometer reading, scaled by speed, and ignores readings under 0.05. It clamps both axes to
 * plus or minus movementRange.
 */
using UnityEngine;

public class MotionBackground : MonoBehaviour
{
	public float movementRange = 25f;
	public float speed = 1f;

	private float horizontal;
	private float vertical;
	private Vector2 newPosition;

	// Use this for initialization
	void Start()
	{
		newPosition = transform.localPosition;
	}

	// Update is called once per frame
	void Update () {
		horizontal = Input.acceleration.x;
		vertical = Input.acceleration.y;
		if (Mathf.Abs(horizontal) < 0.05)
			horizontal = 0;
		if (Mathf.Abs(vertical) < 0.05)
			vertical = 0;
		// For example, an x acceleration of 0.3 at speed 1 moves the background 0.3 units left per
		// frame until x reaches -25.
		newPosition.x -= horizontal * speed;
		newPosition.y -= vertical * speed;

		if (newPosition.x > movementRange)
			newPosition.x = movementRange;
		else if (newPosition.x < -movementRange)
			newPosition.x = -movementRange;

		if (newPosition.y > movementRange)
			newPosition.y = movementRange;
		else if (newPosition.y < -movementRange)
			newPosition.y = -movementRange;
		
		transform.localPosition = newPosition;
	}
}
