/*
 * Moves a platform through the child transforms under Targets, either looping or bouncing back and
 * forth. Start sizes a thin trigger along the platform's top edge, parents it to the platform so
 * it rides along, and snaps both to the start target. Update steps toward the current target each
 * frame and picks the next one on arrival.
 */
using UnityEngine;
using System.Collections.Generic;

public class MovingPlatform : MonoBehaviour
{	
	public GameObject platform;
	private Transform[] targets;
	public int startTarget;
	private int currentTarget;
	public bool circular;
	public float speed;

	private int direction;

	GameObject parentTrigger;

	void Start ()
	{

		direction = 1;
		parentTrigger = transform.FindChild ("parentTrigger").gameObject;
		BoxCollider2D parentBoxTrigger = parentTrigger.GetComponent<BoxCollider2D> ();
		parentBoxTrigger.size = new Vector2 (platform.renderer.bounds.size.x - .5f, .02f);
		
		
		
		parentTrigger.transform.parent = platform.transform;
		parentBoxTrigger.center = new Vector2 (0, platform.renderer.bounds.size.y / 2);
		
		currentTarget = startTarget;
		
		
		//Populate targets array
		List<Transform> a = new List<Transform> ();
		foreach (Transform child in transform.FindChild("Targets"))
			a.Add (child);
		targets = a.ToArray ();
		
		//Initialize
		platform.transform.position = targets [startTarget].transform.position;
		parentTrigger.transform.position = targets [startTarget].transform.position;
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		
		
		// Exact equality still ends the approach, because MoveTowards returns the target itself
		// once it is within one step.
		if (!targets [currentTarget].transform.position.Equals (platform.transform.position)) {
			//Approach
			platform.transform.position = Vector3.MoveTowards (platform.transform.position, targets [currentTarget].transform.position, speed * Time.deltaTime);
		} else {
			currentTarget += direction;
			//If it's already at the last target
			if (currentTarget >= targets.Length || currentTarget < 0) {
				if (circular)
					currentTarget %= targets.Length;
				else {
					direction *= -1;
					// Past an end, reverse and step back two: with 4 targets, index 4 becomes 2
					// and index -1 becomes 1.
					currentTarget += 2 * direction;
				}
			}	
		}
	}
}
