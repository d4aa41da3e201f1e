/*
 * Draws the start menu with immediate-mode GUI. Start computes the button and credit rectangles
 * once from the screen size, and OnGUI redraws and polls them on every GUI event. Pressing start
 * removes the menu music object and loads the game scene; pressing exit quits.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{

	//Offset from the center where the menu starts
	public int topOffset;
	
	public const int buttonWidth = 249;
	public const int buttonHeight = 108;

	int menuSizeY = 65;

	void Start ()
	{
		// Both buttons are centered horizontally, placed menuSizeY above and below the vertical
		// center and shifted down by topOffset; with integer division, a 1920x1080 screen and
		// topOffset 0 put the start button's top-left at (836, 421).
		startButtonRect = new Rect (Screen.width / 2 - buttonWidth / 2, Screen.height / 2 - menuSizeY - buttonHeight / 2 + topOffset, buttonWidth, buttonHeight);
		exitButtonRect = new Rect (Screen.width / 2 - buttonWidth / 2, Screen.height / 2 + menuSizeY - buttonHeight / 2 + topOffset, buttonWidth, buttonHeight);
	
		Screen.showCursor = true;

		// Credits hang from the bottom-left corner, with the text label directly under its header.
		licensesHeaderRect = new Rect (10, Screen.height - 69, 50, 30);
		licensesRect = new Rect (10, Screen.height - 39, 200, 70);
	}

	Rect startButtonRect;
	public Texture2D startButton;
	public GUIStyle startButtonStyle;


	Rect exitButtonRect;
	public Texture2D exitButton;
	public GUIStyle exitButtonStyle;

	public GUIStyle licensesHeaderStyle;
	Rect licensesHeaderRect;
	public GUIStyle licensesStyle;
	Rect licensesRect;

	void OnGUI ()
	{


		if (GUI.Button (startButtonRect, GUIContent.none, startButtonStyle)) {
            
			Destroy (GameObject.Find ("MenuMusic"));
			Application.LoadLevel ("testscene");
		}


		if (GUI.Button (exitButtonRect, GUIContent.none, exitButtonStyle)) {
			Application.Quit ();
		}

		DrawLicenses ();
	}

	void DrawLicenses ()
	{
		GUI.Label (licensesHeaderRect, "Music", licensesHeaderStyle);
		GUI.Label (licensesRect, "Menu: Fun in a Bottle - Extended by Kevin MacLeod (incompetech.com)\nGame: Ouroboros - Full Mix by Kevin MacLeod (incompetech.com)", licensesStyle);
	}
	
}
