// Stand-ins for the character add-on's classes, written from their callers: CharacterMotor moves and turns
// the object's Rigidbody, TriggerParent reports what entered its trigger, PlayerMove is only a type here.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
	// Accelerates toward the point until within stopDistance of it.
	public void MoveTo(Vector3 point, float acceleration, float stopDistance, bool ignoreY)
	{
		Vector3 d = point - transform.position;
		if (ignoreY) d.y = 0;
		if (d.magnitude > stopDistance) rigidbody.AddForce(d.normalized * acceleration, ForceMode.Acceleration);
	}

	// Slows the body by deceleration per second and caps its speed at speedLimit.
	public void ManageSpeed(float deceleration, float speedLimit, bool ignoreY)
	{
		Vector3 v = rigidbody.velocity;
		float y = v.y;
		if (ignoreY) v.y = 0;
		v = v * System.Math.Max(0, 1 - deceleration * Time.deltaTime);
		if (v.magnitude > speedLimit) v = v.normalized * speedLimit;
		if (ignoreY) v.y = y;
		rigidbody.velocity = v;
	}

	// Turns toward where the body moves.
	public void RotateToVelocity(float turnSpeed, bool ignoreY)
	{
		Vector3 v = rigidbody.velocity;
		if (ignoreY) v.y = 0;
		if (v.magnitude > 0.1f) transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(v), turnSpeed * Time.deltaTime);
	}
}

public class TriggerParent : MonoBehaviour
{
	public bool collided;
	public GameObject hitObject;

	void OnTriggerEnter(Collider other) { collided = true; hitObject = other.gameObject; }
	void OnTriggerExit(Collider other) { if (other.gameObject == hitObject) collided = false; }
}

public class PlayerMove : MonoBehaviour { }
