/*
 * Extension that drops a Vector3's z to get a Vector2.
 */
using UnityEngine; 
public static class VectorExtensions { 
	public static Vector2 toVector2(this Vector3 vector) { 
		return new Vector2(vector.x, vector.y); 
	} 
}
