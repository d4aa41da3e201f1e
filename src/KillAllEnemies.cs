using UnityEngine;

public class KillAllEnemies : MonoBehaviour
{
	
	public void OnTriggerEnter2D (Collider2D c)
	{
		//If it's an enemy
		if (c.gameObject.rigidbody2D != null)
			c.SendMessage ("DieInstantly");
	}
}
