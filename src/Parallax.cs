/*
 * Moves this object by the camera's per-frame x movement times damping, easing toward that point
 * so the layer trails the camera.
 */
using UnityEngine;

public class Parallax : MonoBehaviour {

	private Transform cam;
	private float previousX;
	public float damping;
	public float smoothing;
	
	void Awake(){
		
		cam = Camera.main.transform;
		
	}
	
	void Start () {
		//Reset
		previousX = cam.position.x;
	}
	
	void Update () {
		//Apply parallax depending on position
		float parallax = (cam.position.x - previousX) * damping;
		
		//X parallax
		Vector3 targetPos = new Vector3(transform.position.x + parallax, transform.position.y, transform.position.z);
		// Lerp clamps its factor, so smoothing times deltaTime of 1 or more jumps straight to the
		// target.
		Vector3 newPos = Vector3.Lerp(transform.position,targetPos,smoothing * Time.deltaTime);
		transform.position = newPos;
		
		//Reset
		previousX = cam.position.x;
	
	}
}
