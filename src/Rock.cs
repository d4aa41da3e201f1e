/*
 * Gives a spawned rock a random starting angle and a torque spin; Die removes its object.
 */
using UnityEngine;
public class Rock : MonoBehaviour { public const float damage = 4; public float torque; void Start() { transform.Rotate(Vector3.forward*Random.value*360); rigidbody2D.AddTorque(torque); } void Die() { Destroy(gameObject);} }
