using UnityEngine;

/// <summary>
/// An achievement: earned once, unless disabled first, and then shown by GameLogic's myGUI.
/// The hero touching its trigger earns it.
/// </summary>
public class AchievementTrigger : MonoBehaviour
{

	//The name shown
	public string achievement;
	public int points;
	public bool earned;
	bool disabled = false;

	public void GetChiev ()
	{
		if (earned || disabled)
			return;
		earned = true;
		GameObject.Find ("GameLogic").GetComponent<myGUI> ().ShowAchievement (this);
	}

	//It can no longer be earned
	public void Disable ()
	{
		disabled = true;
	}

	public void OnTriggerEnter2D (Collider2D c)
	{
		if (c.name.Contains ("hero"))
			GetChiev ();
	}
}
