/*
 * Parents the player and any collider named with "French" to this object while they are inside its
 * trigger, and unparents them on exit.
 */
using UnityEngine; 
public class parentTrigger : MonoBehaviour { 
	private static PlayerControl playerControl; 
	public void Awake() { playerControl = GameObject.Find("GameLogic").GetComponent<PlayerControl>(); } 
	public void OnTriggerEnter2D (Collider2D c){ 
		// A hero contact reparents the PlayerControl's transform, not the entering collider.
		if(c.name.Contains ("hero")) playerControl.transform.parent = transform; 
		if(c.name.Contains ("French")) c.transform.parent = transform; 
	} 
	public void OnTriggerExit2D (Collider2D c){ 
		if(c.name.Contains ("hero")) playerControl.transform.parent = null; 
		if(c.name.Contains ("French")) c.transform.parent = null; 
	} 
}
