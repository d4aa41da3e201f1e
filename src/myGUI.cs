/*
 * Draws the in-game HUD and queues score and achievement pop-ups. AddScore changes the score,
 * capping a loss at the current score, and queues each nonzero change; Update starts
 * PopScoreChange whenever no cooldown runs, which spawns one floating text per change and holds
 * the next back for scoreCooldown seconds. ShowAchievement adds the achievement's points and
 * queues its name; OnGUI starts a three-second display coroutine for each queued name and stacks
 * the names shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class myGUI : MonoBehaviour
{
	Rect scoreRect = new Rect (7.66f, 3f, 0, 0);

	public int kills = 0;

	public GUIStyle scoreStyle;

	private PlayerControl pc;

	public Texture2D shurikenTexture;
	/// <summary>
	/// These rectangles read the screen size when the component is created and are not recomputed
	/// later.
	/// </summary>
	Rect shurikenSymbolPos = new Rect (Screen.width - 110, 13, 50, 50);
	Rect shurikenTextPos;
	public GUIStyle shurikenTextStyle;

	public GUIStyle achievementStyle;
	public AudioSource chievSound;
	Rect achievementRect = new Rect (Screen.width / 2 - 133, 0, 266, 48);
	const float scoreCooldown = .3f;

	//Keep track of the score
	public int score{ get; private set; }

	Color standardColor = ColorFromRGBA (255, 255, 255, .5f);

	public bool displayAdminWarning { get; set; }
	public GUIStyle adminWarningStyle;

	Rect adminWarningRect = new Rect (Screen.width / 2, 0, 0, 0);

	public void Awake ()
	{
		pc = GetComponent<PlayerControl> ();
		// The count text sits 70 pixels right of the shuriken icon, sharing its top edge.
		shurikenTextPos = new Rect (shurikenSymbolPos.xMin + 70, shurikenSymbolPos.yMin, 0, 0);

		GUI.color = standardColor;

		// Shown by default only in debug builds; the property can still be changed afterward.
		displayAdminWarning = Debug.isDebugBuild;

		Screen.showCursor = false;
	}

	public void OnGUI ()
	{
		GUI.depth = 10;
		GUI.Label (scoreRect, score.ToString (), scoreStyle);

		GUI.color = standardColor;
		GUI.DrawTexture (shurikenSymbolPos, shurikenTexture);
		GUI.Label (shurikenTextPos, pc.GetProjectileCount ().ToString (), shurikenTextStyle);

		CheckForChievs ();
		DrawChievs ();

		if (displayAdminWarning)
			GUI.Label (adminWarningRect, "Warning: Development Build", adminWarningStyle);
	}

	static Texture2D staticRectTexture;
	static GUIStyle staticRectStyle;

	/// <summary>
	/// Reuses one shared 1x1 texture, recolors its single pixel on each call and stretches it over
	/// position as a box background.
	/// </summary>
	public static void DrawQuad (Rect position, Color color)
	{
		if (staticRectTexture == null) {
			staticRectTexture = new Texture2D (1, 1);
		}
		
		if (staticRectStyle == null) {
			staticRectStyle = new GUIStyle ();
		}
		
		staticRectTexture.SetPixel (0, 0, color);
		staticRectTexture.Apply ();
		
		staticRectStyle.normal.background = staticRectTexture;
		
		GUI.Box (position, GUIContent.none, staticRectStyle);
		
	}

	/// <summary>
	/// Maps 0-255 channels to the 0-1 range, so 255 becomes 1 and 128 about 0.502; alpha passes
	/// through unchanged.
	/// </summary>
	public static Color ColorFromRGBA (int r, int g, int b, float a)
	{
		float divisor = 255f;
		return new Color (r / divisor, g / divisor, b / divisor, a);
	}

	public void AddKill ()
	{
		kills++;
	}

	public void AddScore (int points)
	{
		// With score 300, AddScore(-1000) becomes -300 and leaves 0; at score 0 any loss becomes
		// 0.
		if (points < 0)
			//Tried to take more points than possessed
			points = -Mathf.Min (-points, score);

		// A zero change, including a fully capped loss, shows no pop-up.
		if (points != 0)
			scoreTextQueue.Enqueue (points);

		score += points;
	}

	public GameObject positiveScoreText, negativeScoretext;
	Queue<int> scoreTextQueue = new Queue<int> ();
	bool scoreOnCooldown = false;
	int chievsOnDisplay = 0;


	/// <summary>
	/// On an empty queue this ends at once without setting the cooldown, so Update starts another
	/// attempt next frame.
	/// </summary>
	IEnumerator PopScoreChange ()
	{
		if (scoreTextQueue.Count != 0) {
			scoreOnCooldown = true;
			int points = scoreTextQueue.Dequeue ();
			if (points > 0) {
				positiveScoreText.GetComponent<DamageText> ().Init (points.ToString (), pc.position);
				Instantiate (positiveScoreText);
			} else {
				negativeScoretext.GetComponent<DamageText> ().Init (points.ToString (), pc.position);
				Instantiate (negativeScoretext);
			}
			
			yield return new WaitForSeconds (scoreCooldown);
			scoreOnCooldown = false;
		}
	}
		

	public void Update ()
	{		
		if (!scoreOnCooldown)
			StartCoroutine (PopScoreChange ());
	}

	Queue<string> achievementsToShow = new Queue<string> ();
	List<string> chievsDisplaying = new List<string> ();

	#region Achievements


	public void ShowAchievement (AchievementTrigger a)
	{
		AddScore (a.points);
		achievementsToShow.Enqueue (a.achievement);
	}

	void CheckForChievs ()
	{
		// The coroutine dequeues before its first yield, so each GUI event moves one name onto the
		// display.
		if (achievementsToShow.Count != 0) {
			StartCoroutine (PopChiev ());
		}
	}

	IEnumerator PopChiev ()
	{
		// This counter must match the length of chievsDisplaying, since DrawChievs indexes the
		// list by it.
		chievsOnDisplay++;
		chievSound.Play ();
		string chiev = achievementsToShow.Dequeue ();
		chievsDisplaying.Add (chiev);
		yield return new WaitForSeconds (3);
		chievsDisplaying.Remove (chiev);
		chievsOnDisplay--;

		
	}

	void DrawChievs ()
	{
		for (int i = 0; i <= chievsOnDisplay - 1; i++) {
			// Pop-ups stack downward in rows of achievementRect's height.
			Rect pos = new Rect (achievementRect.x, achievementRect.height * i, achievementRect.width, achievementRect.height);
			GUI.Label (pos, chievsDisplaying [i], achievementStyle);
		}
	}

	#endregion
}
