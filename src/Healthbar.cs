using UnityEngine;

/// <summary>
/// Draws the hero's health as a bar, hp / maxhp of its full width. Hero pushes both values.
/// </summary>
public class Healthbar : MonoBehaviour
{

	public float hp;
	public float maxhp;

	Rect barRect = new Rect (10, 40, 200, 20);
	Color barColor = myGUI.ColorFromRGBA (255, 0, 0, .8f);

	public void OnGUI ()
	{
		myGUI.DrawQuad (new Rect (barRect.x, barRect.y, barRect.width * hp / maxhp, barRect.height), barColor);
	}
}
