using UnityEngine;

/// <summary>
/// A score pop-up: shows its text where it is put, rises, and is gone after its life.
/// </summary>
public class DamageText : MonoBehaviour
{

	public float riseSpeed = 1f;
	public float life = 1f;

	public void Init (string text, Vector3 position)
	{
		GetComponent<TextMesh> ().text = text;
		transform.position = position;
	}

	void Update ()
	{
		transform.position += Vector3.up * riseSpeed * Time.deltaTime;
		life -= Time.deltaTime;
		if (life <= 0)
			Destroy (gameObject);
	}
}
