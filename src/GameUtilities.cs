/*
 * Gives the rectangle that covers the whole screen, from the origin.
 */
using UnityEngine;

public static class GameUtilities
{

	//The whole screen
	public static Rect fullScreen {
		get {
			return new Rect (0, 0, Screen.width, Screen.height);
		}
	}
}
