/*
 * Destroys its own game object once the attached particle system has finished.
 */
using UnityEngine;

public class KillParticleSystem : MonoBehaviour {

	void Update () {
		if (!particleSystem.IsAlive())
			Destroy(this.gameObject);
	}
	

}
