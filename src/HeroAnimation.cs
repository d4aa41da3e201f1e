/*
 * Plays hero sound clips, tracks jump and slash-animation state, and spawns shurikens below the
 * Hero found on "heroScaleFix" in Awake, which must run before SpawnShuriken.
 */
using UnityEngine;
using System.Collections;

public class HeroAnimation : MonoBehaviour {

	private const float shurikenCD = 0.2f;
	public float upSlashAnimationProgress;
	public float downSlashAnimationProgress;
	public bool isInJumpingAnimation;
	public GameObject shuriken;
	public bool isShurikenPlaying;
	private Hero daddy;
	public AudioClip[] sounds;

	/// <summary>
	/// True only when both slash progress values have reached 1.
	/// </summary>
	public bool IsAllClear()
	{
		return upSlashAnimationProgress >= 1 && downSlashAnimationProgress >= 1;
	}

	public void Jump()
	{
		audio.clip = sounds[0];
		audio.Play();
		isInJumpingAnimation = true;
	}

	public void EndJump()
	{
		isInJumpingAnimation = false;
	}

	public void SpawnShuriken() {
		StartCoroutine(ShurikenCooldown());
		// Facing is set on the prefab itself, so each new copy inherits it.
		shuriken.GetComponent<Shuriken>().isFacingRight = daddy.facingRight;
		Vector3 position = new Vector3(daddy.transform.position.x, daddy.transform.position.y-1.12f, shuriken.transform.position.z);
		Instantiate(shuriken, position, Quaternion.identity);
		daddy.shurikens--;
	}

	private IEnumerator ShurikenCooldown() {
		isShurikenPlaying = true;
		// isShurikenPlaying stays true for 0.2 seconds after each spawn.
		yield return new WaitForSeconds(shurikenCD);
		isShurikenPlaying = false;
	}

	public void Awake() {
		daddy = GameObject.Find("heroScaleFix").GetComponent<Hero>();
	}

	public void PlaySound(int index) {
		// Index must lie within sounds.
		audio.clip = sounds[index];
		audio.Play();
	}

}
