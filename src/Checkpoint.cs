using UnityEngine;

/// <summary>
/// A respawn point: the hero keeps the last enabled one it touched.
/// </summary>
public class Checkpoint : MonoBehaviour
{

	public bool isEnabled ()
	{
		return enabled;
	}

	public Checkpoint SetCheckpoint ()
	{
		return this;
	}
}
