using UnityEngine;

/// <summary>
/// Counts play time from the level's start until Stop.
/// </summary>
public class Timer : MonoBehaviour
{

	public float timeInSeconds;
	bool stopped = false;

	//"m:ss", e.g. 65 seconds gives "1:05"
	public string timeText {
		get {
			int seconds = (int)timeInSeconds;
			return seconds / 60 + ":" + (seconds % 60).ToString ("00");
		}
	}

	void Update ()
	{
		if (!stopped)
			timeInSeconds += Time.deltaTime;
	}

	public void Stop ()
	{
		stopped = true;
	}
}
