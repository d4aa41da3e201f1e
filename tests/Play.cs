using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests take turns.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public static class Play
{

	/// <summary>example/'s "testscene", after the given number of frames; returns its hero.</summary>
	public static Hero Level (int frames = 1)
	{
		Scenes.Register ();
		Engine.Start ("testscene");
		Frames (frames);
		return GameObject.Find ("heroScaleFix").GetComponent<Hero> ();
	}

	public static void Frames (int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame ();
	}

	public static void Tap (string button)
	{
		Engine.Press (button);
		Engine.Frame ();
		Engine.Release (button);
	}

	/// <summary>A new object at the position with a box collider and, where asked, a body that does not fall.</summary>
	public static GameObject Box (string name, Vector3 position, bool trigger, bool body = false)
	{
		var go = new GameObject (name);
		go.AddComponent<BoxCollider2D> ().isTrigger = trigger;
		if (body)
			go.AddComponent<Rigidbody2D> ().isKinematic = true;
		go.transform.position = position;
		return go;
	}

	public static T Get<T> (string name)
	{
		return GameObject.Find (name).GetComponent<T> ();
	}

	public static bool Drawn (string text)
	{
		return Engine.drawn.Any (d => d.text == text);
	}
}

/// <summary>What an enemy would be: counts the messages that the game sends it.</summary>
public class Receiver : MonoBehaviour
{

	public int attacks, diesInstantly;

	void Attack ()
	{
		attacks++;
	}

	void DieInstantly ()
	{
		diesInstantly++;
	}
}

public class StartTests
{

	[Fact]
	public void HeroStartHpReachesItsHealthbarInTheFirstFrame ()
	{
		Hero hero = Play.Level ();
		Assert.Equal (hero.startHP, hero.GetComponent<Healthbar> ().hp);
		Assert.Equal (hero.startHP, hero.GetComponent<Healthbar> ().maxhp);
	}

	[Fact]
	public void MenuStartLoadsTheLevelExitQuitsAndCreditsAreDrawn ()
	{
		Scenes.Register ();
		Engine.Start ("menu");
		Engine.Frame ();
		Assert.Contains (Engine.drawn, d => d.text.Contains ("Ouroboros - Full Mix by Kevin MacLeod"));
		Engine.Click (5, 5);
		Engine.Frame ();
		Assert.False (Engine.quit);
		Assert.NotNull (GameObject.Find ("MenuMusic"));
		Engine.Click (Screen.width / 2, Screen.height / 2 + 65);
		Engine.Frame ();
		Assert.True (Engine.quit);
		Engine.Click (Screen.width / 2, Screen.height / 2 - 65);
		Engine.Frame ();
		Assert.Null (GameObject.Find ("MenuMusic"));
		Assert.Equal ("testscene", Engine.loadedLevel);
	}
}
