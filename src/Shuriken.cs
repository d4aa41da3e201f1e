/*
 * Launches a shuriken once at start with a sideways and an upward force plus a spin; Die removes
 * it.
 */
using UnityEngine; 

public class Shuriken : MonoBehaviour { 
	public const float damage = 2;
	public const float throwBackForce = 100f; 
	public const float throwUpForce = 50f; 
	public float rightForce; 
	public float upForce; 
	public float torque; 
	public bool isFacingRight; 
	void Start() { 
		// The sign sends the sideways force left unless facing right.
		rigidbody2D.AddForce((isFacingRight ? 1 : -1) * Vector2.right * rightForce + Vector2.up*upForce); 
		rigidbody2D.AddTorque(torque); 
	} 
	void Die() {
		Destroy(gameObject); 
	} 
}
