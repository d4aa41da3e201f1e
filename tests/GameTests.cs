/*
 * Each test starts example/'s test level with Play.Level, then drives the game by setting fields,
 * calling game methods and stepping Engine.Frame. It then checks the labels in Engine.drawn,
 * objects found by name, and the shared Statistics. The engine world is one static state shared by
 * all tests, so they run one at a time. Timings are compared with Time.time rounded to one decimal
 * place.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>HUD, achievements, level end and timer in example/'s level.</summary>
public class GameTests
{

	[Fact]
	public void HudShowsScoreStarsWarningHealthAndPopsUpScoreChanges ()
	{
		Hero hero = Play.Level ();
		myGUI gui = Play.Get<myGUI> ("GameLogic");
		hero.shurikens = 3;
		hero.hp = 5;
		// One frame lets the HUD draw the values just set: score 0, the star count 3 and the build
		// warning.
		Engine.Frame ();
		Assert.True (Play.Drawn ("0") && Play.Drawn ("shuriken") && Play.Drawn ("3") && Play.Drawn ("Warning: Development Build"));
		Assert.False (Screen.showCursor);
		// A textless draw 100 wide is what this test counts as the health display.
		Assert.Contains (Engine.drawn, d => d.text == null && d.rect.width == 100);

		// Both changes come in the same frame; the gain pops up at once and the loss only later.
		gui.AddScore (500);
		gui.AddScore (-200);
		Engine.Frame ();
		GameObject plus = GameObject.Find ("PositiveScoreText(Clone)");
		Assert.Equal ("500", plus.GetComponent<TextMesh> ().text);
		Assert.Equal (hero.transform.position, plus.transform.position);
		float first = Time.time;
		// Frames are stepped until the loss pop-up appears, which must be about 0.3 s after the
		// gain's once both are rounded to one decimal.
		while (GameObject.Find ("NegativeScoreText(Clone)") == null)
			Engine.Frame ();
		Assert.Equal (.3f, Time.time - first, 1);
		Assert.Equal ("-200", GameObject.Find ("NegativeScoreText(Clone)").GetComponent<TextMesh> ().text);
		// The gain pop-up was spawned at the hero and has risen since.
		Assert.True (plus.transform.position.y > hero.transform.position.y);
		// Sixty more frames must be enough for both pop-ups to remove themselves.
		Play.Frames (60);
		Assert.Null (GameObject.Find ("PositiveScoreText(Clone)"));
		Assert.Null (GameObject.Find ("NegativeScoreText(Clone)"));
	}

	[Fact]
	public void AchievementsAreEarnedOnceShownForThreeSecondsAndStacked ()
	{
		Hero hero = Play.Level ();
		myGUI gui = Play.Get<myGUI> ("GameLogic");
		// Putting the hero on dontgethit earns it within one frame, adds 500 and plays the
		// achievement sound.
		hero.transform.position = hero.dontgethit.transform.position;
		Engine.Frame ();
		Assert.True (hero.dontgethit.earned);
		Assert.Equal (500, gui.score);
		Assert.True (gui.chievSound.isPlaying);
		// A second GetChiev adds nothing, so the score goes from 500 to only 600.
		hero.shishKebab.GetChiev ();
		hero.shishKebab.GetChiev ();
		Play.Frames (2);
		Assert.Equal (600, gui.score);
		// Shown achievements stack down the screen: the first at y 0, the next at y 48.
		Assert.Contains (Engine.drawn, d => d.text == "Untouchable" && d.rect.y == 0);
		Assert.Contains (Engine.drawn, d => d.text == "Shish Kebab" && d.rect.y == 48);
		Play.Frames (150);
		Assert.False (Play.Drawn ("Untouchable") || Play.Drawn ("Shish Kebab"));
		// A disabled achievement ignores GetChiev: it stays unearned and the score stays at 600.
		hero.rockHead.Disable ();
		hero.rockHead.GetChiev ();
		Assert.False (hero.rockHead.earned);
		Assert.Equal (600, gui.score);
	}

	[Fact]
	public void WinTriggerCountsDownSavesStatisticsAndLoadsTheNextLevel ()
	{
		Hero hero = Play.Level ();
		Timer timer = Play.Get<Timer> ("GameLogic");
		// A kinematic solid Enemy box near the goal counts the DieInstantly messages it gets; the
		// win must send exactly one.
		Receiver receiver = Play.Box ("Enemy", new Vector3 (25, 3), false, true).AddComponent<Receiver> ();
		// The hero's body makes its overlap with the trigger reach the trigger as an enter
		// message.
		hero.transform.position = GameObject.Find ("WinTrigger").transform.position;
		Play.Frames (2);
		float stoppedAt = timer.timeInSeconds;
		Assert.False (Play.Get<PlayerControl> ("GameLogic").active);
		Assert.True (hero.rigidbody2D.isKinematic);
		Assert.Equal (1, receiver.diesInstantly);
		// The particles sit 2.1 below the hero and 1 lower on z.
		Assert.Equal (hero.transform.position + new Vector3 (0, -2.1f, -1), GameObject.Find ("WinParticles(Clone)").transform.position);
		Play.Frames (10);
		Assert.Equal (stoppedAt, timer.timeInSeconds);
		// A full-screen draw and a lowered camera volume are the fade-out.
		Assert.Contains (Engine.drawn, d => d.rect.width == Screen.width && d.rect.height == Screen.height);
		Assert.True (GameObject.Find ("Main Camera").audio.volume < 1);
		// Frames run until the level changes, at most 100; the load must come about 2 s after the
		// timer stopped.
		for (int i = 0; i < 100 && Engine.loadedLevel == "testscene"; i++)
			Engine.Frame ();
		Assert.Equal (2f, Time.time - stoppedAt, 1);
		Assert.Equal ("menu", Engine.loadedLevel);
		Assert.Equal (new [] { "Quick", "Quicker" }, Statistics.achievements.Select (a => a.achievement));
		Assert.Equal (500, Statistics.score);
		Assert.Equal (0, Statistics.deaths);
		// The timer stopped within the first minute, so the saved time reads 0:00.
		Assert.Equal ("0:00", Statistics.time);
	}

	[Fact]
	public void TimerCountsFromTheLevelStartAndStops ()
	{
		// Fifty frames in, the timer reads 1 s to three decimals.
		Play.Level (50);
		Timer timer = Play.Get<Timer> ("GameLogic");
		Assert.Equal (1f, timer.timeInSeconds, 3);
		timer.timeInSeconds = 65;
		// Time is shown as minutes and two-digit seconds: 65 s is 1:05.
		Assert.Equal ("1:05", timer.timeText);
		timer.Stop ();
		Play.Frames (5);
		Assert.Equal (65, timer.timeInSeconds);
	}

	[Fact]
	public void ScoreAndLevelEndRules ()
	{
		Play.Level ();
		myGUI gui = Play.Get<myGUI> ("GameLogic");
		// A loss never takes the score below zero; a zero change pops up nothing.
		gui.AddScore (300);
		Play.Frames (20);
		gui.AddScore (-1000);
		gui.AddScore (0);
		Engine.Frame ();
		Assert.Equal (0, gui.score);
		// The pop-up shows the loss actually applied, 300 down to 0, not the 1000 asked for.
		Assert.Equal ("-300", GameObject.Find ("NegativeScoreText(Clone)").GetComponent<TextMesh> ().text);
		Play.Frames (60);
		Assert.Null (GameObject.Find ("NegativeScoreText(Clone)"));

		// The particle effect is removed once its particles are done.
		WinTrigger win = Play.Get<WinTrigger> ("WinTrigger");
		Object.Instantiate (win.particleEffect);
		// The frames cover the effect's duration plus two, after which its clone must be gone.
		Play.Frames ((int)(win.particleEffect.duration / Time.deltaTime) + 2);
		Assert.Null (GameObject.Find ("WinParticles(Clone)"));

		// With instant teleport the next level loads at once; the time achievements by the timer.
		foreach (var (seconds, quick, quicker) in new [] { (119f, true, true), (120f, true, false), (135f, false, false) }) {
			Hero hero = Play.Level ();
			win = Play.Get<WinTrigger> ("WinTrigger");
			win.instantTeleport = true;
			Play.Get<Timer> ("GameLogic").timeInSeconds = seconds;
			hero.transform.position = win.transform.position;
			Engine.Frame ();
			Assert.Equal ("menu", Engine.loadedLevel);
			Assert.Equal (quick, win.under210.earned);
			Assert.Equal (quicker, win.under155.earned);
		}
	}
}
