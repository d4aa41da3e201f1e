/*
 * Builds the game's two scenes from code and drives them from a console entry point.
 * Scenes.Register hands the menu and level builders to Engine. Main starts the menu and clicks
 * Start, then holds right and throws one shuriken until testscene is no longer loaded or 3000
 * frames pass. After every Engine.Frame, Program.Frame reads GameLogic's components, the KillZone
 * and the drawn GUI, and prints each value only when its text differs from the last one printed.
 * The run ends by clicking Exit, and Main returns 0 only if Application.Quit was reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: the scenes that the game names, built with the real classes and placeholder art,
/// as the editor would have wired them. The tests build their levels here too.
/// </summary>
public static class Scenes
{

	/// <summary>
	/// These names must match the levels the game asks for; Engine.Build indexes its dictionary by
	/// name, so a name that was never registered throws KeyNotFoundException.
	/// </summary>
	public static void Register ()
	{
		Engine.RegisterScene ("menu", Menu);
		Engine.RegisterScene ("testscene", TestScene);
	}

	static void Menu ()
	{
		new GameObject ("Menu").AddComponent<MainMenu> ();
		new GameObject ("MenuMusic").AddComponent<AudioSource> ().clip = new AudioClip { name = "Fun in a Bottle" };
	}

	/// <summary>
	/// The position is set before the parent is attached, and Transform keeps world positions, so x
	/// and y are world coordinates even for children. For example, heroGrounded at (-.4, .45) stays
	/// there and is not offset by the hero at (0, 1.5). Width and height go to localScale.
	/// </summary>
	static GameObject Make (string name, float x, float y, float width = 1, float height = 1, GameObject parent = null)
	{
		var go = new GameObject (name);
		go.transform.position = new Vector3 (x, y);
		go.transform.localScale = new Vector3 (width, height, 1);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Returns the object it was given, so calls nest as Box (Make (...), ...).
	/// </summary>
	static GameObject Box (GameObject go, bool trigger, float width = 1, float height = 1)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D> ();
		box.isTrigger = trigger;
		box.size = new Vector2 (width, height);
		return go;
	}

	/// <summary>A sprite with a body and a trigger box: the shuriken and rock prefabs.</summary>
	static GameObject Thrown (string name, float size)
	{
		GameObject go = Box (Make (name, 0, 0, size, size), true);
		go.AddComponent<SpriteRenderer> ();
		go.AddComponent<Rigidbody2D> ();
		return Engine.Prefab (go);
	}

	static GameObject ScoreText (string name)
	{
		GameObject go = Make (name, 0, 0);
		go.AddComponent<TextMesh> ();
		// DamageText.Init writes to the TextMesh on its own object, so both components must sit on
		// the same prefab.
		go.AddComponent<DamageText> ();
		return Engine.Prefab (go);
	}

	static AchievementTrigger Achievement (string title, int points, GameObject go = null)
	{
		// Without an object of its own, the achievement sits at y -50, below the ground and the
		// KillZone at y -10, and it gets no box.
		go = go ?? Make ("Achievement " + title, 0, -50);
		// Program.Frame finds every achievement by this tag and watches for its title on screen.
		go.tag = "Achievement";
		AchievementTrigger a = go.AddComponent<AchievementTrigger> ();
		a.achievement = title;
		a.points = points;
		return a;
	}

	/// <summary>
	/// One compact level on flat ground from x -5 to 45 (top at y 0.5): the hero starts at 0, the
	/// pickup at 3, the checkpoint at 6, the groundblade at 12, the moving platform above 18 to 24,
	/// the no-hit achievement at 30 and the WinTrigger at 36; rocks fall behind the start into the
	/// KillZone below.
	/// </summary>
	public static void TestScene ()
	{
		// Returns the layer's number and adds the name to LayerMask's list only the first time, so
		// building the scene again reuses the same number.
		int ground = Engine.AddLayer ("Ground");

		// Each prefab is taken out of the scene first and given its components afterwards.
		// Engine.Frame wakes only behaviours whose object is in the scene, so the prefab's own
		// behaviours stay asleep while their Instantiate copies run.
		GameObject tile = Engine.Prefab (Make ("platform", 0, 0, 2, 1));
		tile.AddComponent<SpriteRenderer> ();
		GameObject star = Thrown ("Shuriken", .5f);
		Shuriken shuriken = star.AddComponent<Shuriken> ();
		shuriken.rightForce = 400;
		shuriken.upForce = 200;
		shuriken.torque = 30;
		GameObject rock = Thrown ("Rock", .8f);
		rock.AddComponent<Rock> ().torque = 50;
		GameObject particles = Engine.Prefab (Make ("WinParticles", 0, 0));
		particles.AddComponent<ParticleSystem> ().duration = 2;
		particles.AddComponent<KillParticleSystem> ();
		GameObject killTrigger = Engine.Prefab (Box (Make ("KillTrigger", 20, 0), true, 40, 10));
		killTrigger.AddComponent<KillAllEnemies> ();

		GameObject chainObject = Make ("Ground", -4, 0);
		chainObject.layer = ground;
		Make ("noFriction", -4, 0, 1, 1, chainObject).layer = ground;
		PlatformChain chain = chainObject.AddComponent<PlatformChain> ();
		chain.platform = tile;
		chain.numberOfPlatforms = 24;
		chain.baseYPosition = 8;
		chain.platformBaseMaterial = new Material { name = "platformBase" };
		chain.physicsMaterial = new PhysicsMaterial2D { name = "friction" };
		chain.noFrictionMaterial = new PhysicsMaterial2D { name = "noFriction" };

		// The name contains "hero", which AchievementTrigger.OnTriggerEnter2D checks, so this
		// object earns achievements by touching their triggers. Its non-trigger 1 by 2 box is the
		// hero's body.
		GameObject heroObject = Box (Make ("heroScaleFix", 0, 1.5f), false, 1, 2);
		heroObject.AddComponent<Rigidbody2D> ();
		heroObject.AddComponent<Healthbar> ();
		Make ("heroGrounded", -.4f, .45f, 1, 1, heroObject);
		Make ("heroGrounded2", .4f, .45f, 1, 1, heroObject);
		GameObject body = Make ("body", 0, 1.5f, 1, 2, heroObject);
		body.AddComponent<Animator> ();
		body.AddComponent<AudioSource> ();
		HeroAnimation heroAnimation = body.AddComponent<HeroAnimation> ();
		heroAnimation.shuriken = star;
		// One named clip per sound, in this order.
		heroAnimation.sounds = new [] { "jump", "slash", "pickup", "throw" }.Select (n => new AudioClip { name = n }).ToArray ();
		// No slash under way, as the idle clip leaves them.
		heroAnimation.upSlashAnimationProgress = heroAnimation.downSlashAnimationProgress = 1;
		// The camera is a child of the hero, so moving the hero moves the camera by as much. The
		// MainCamera tag is what Camera.main looks for.
		GameObject cam = Make ("Main Camera", 0, 1.5f, 1, 1, heroObject);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera> ();
		cam.AddComponent<AudioSource> ().clip = new AudioClip { name = "Ouroboros" };

		Hero hero = heroObject.AddComponent<Hero> ();
		hero.jumpForce = 400;
		hero.maxSpeedWalking = 5;
		hero.maxSpeedBlocking = 2;
		hero.moveForce = 365;
		hero.maxDistanceFromDamageSource = 3;
		hero.throwBackForce = 300;
		hero.startHP = 10;
		hero.upSlashDamage = 2;
		hero.downSlashDamage = 3;
		hero.tintMaterial = new Material { name = "tint" };
		// One material serves both roles: the body's SpriteRenderer starts with it, and the hero
		// keeps it as its default.
		hero.defaultMaterial = body.AddComponent<SpriteRenderer> ().material = new Material { name = "default" };
		hero.rockHit = heroObject.AddComponent<AudioSource> ();
		hero.shishKebab = Achievement ("Shish Kebab", 100);
		hero.rockHead = Achievement ("Rock Head", 100);
		hero.dontgethit = Achievement ("Untouchable", 500, Box (Make ("NoHitZone", 30, 1.5f), true, 1, 2));

		// Other code finds this object by its name: AchievementTrigger.GetChiev reaches myGUI
		// through it, and Program.Frame and Main read its components.
		GameObject logic = new GameObject ("GameLogic");
		PlayerControl control = logic.AddComponent<PlayerControl> ();
		control.character = hero;
		control.active = true;
		logic.AddComponent<Timer> ();
		myGUI gui = logic.AddComponent<myGUI> ();
		gui.shurikenTexture = new Texture2D (1, 1) { name = "shuriken" };
		gui.chievSound = logic.AddComponent<AudioSource> ();
		gui.positiveScoreText = ScoreText ("PositiveScoreText");
		gui.negativeScoretext = ScoreText ("NegativeScoreText");

		// These three objects carry no behaviour, only a name, a place and a trigger box.
		Box (Make ("shuriken_collectible", 3, 1.2f, .5f, .5f), true);
		Box (Make ("Checkpoint", 6, 1.5f, 1, 2), true).AddComponent<Checkpoint> ();
		Box (Make ("groundblade", 12, .75f, 1, .5f), true);

		GameObject mover = Make ("MovingPlatform", 18, 6);
		// The platform is a solid box and the parentTrigger a trigger, both under mover. The two
		// targets under Targets sit at x 18 and 24, six units apart.
		GameObject platform = Box (Make ("platform", 18, 6, 3, .5f, mover), false);
		platform.AddComponent<SpriteRenderer> ();
		Box (Make ("parentTrigger", 18, 6, 1, 1, mover), true).AddComponent<parentTrigger> ();
		GameObject targets = Make ("Targets", 18, 6, 1, 1, mover);
		Make ("target0", 18, 6, 1, 1, targets);
		Make ("target1", 24, 6, 1, 1, targets);
		MovingPlatform moving = mover.AddComponent<MovingPlatform> ();
		moving.platform = platform;
		moving.speed = 2;

		RockSpawner spawner = Make ("RockSpawner", -12, 12).AddComponent<RockSpawner> ();
		spawner.rock = rock;
		spawner.spawnerWidth = 4;
		spawner.spawnsPerSecond = 1;

		// A 100 by 2 trigger at y -10, under the whole level. Program.Frame reads playerDeaths
		// from it, finding it by the name KillZone.
		KillZone killZone = Box (Make ("KillZone", 20, -10), true, 100, 2).AddComponent<KillZone> ();
		killZone.ah = Achievement ("Gravity Wins", 50);
		hero.killer = killZone;

		WinTrigger win = Box (Make ("WinTrigger", 36, 2), true, 1, 4).AddComponent<WinTrigger> ();
		// Once menu is built, Main's loop stops, since the loop runs only while testscene is
		// loaded.
		win.nextLevel = "menu";
		win.particleEffect = particles.GetComponent<ParticleSystem> ();
		win.killTrigger = killTrigger;
		win.under210 = Achievement ("Quick", 200);
		win.under155 = Achievement ("Quicker", 300);

		Parallax background = Make ("Background", 0, 3).AddComponent<Parallax> ();
		background.damping = .5f;
		background.smoothing = 4;
		// Two 10-wide tiles whose centres are 10 apart, so they meet edge to edge at x 5.
		Make ("Rain1", 0, 0, 10, 10).AddComponent<SpriteRenderer> ();
		Make ("Rain2", 10, 0, 10, 10).AddComponent<SpriteRenderer> ();
		new GameObject ("RainMan").AddComponent<RainMan> ();
	}
}

/// <summary>
/// Plays the game as a player would: the menu, a walk through the level to its end, and Exit,
/// printing a line whenever something changes.
/// </summary>
public static class Program
{

	/// <summary>
	/// Holds the last printed text for each label, such as "hp"; Show compares new values against
	/// it.
	/// </summary>
	static readonly Dictionary<string, string> shown = new Dictionary<string, string> ();
	static readonly HashSet<string> achievementsShown = new HashSet<string> ();

	/// <summary>Prints the value where it changed; returns whether it did.</summary>
	static bool Show (string what, object value)
	{
		// null prints as "none", which is how a missing checkpoint shows.
		string text = value == null ? "none" : value.ToString ();
		string old;
		if (shown.TryGetValue (what, out old) && old == text)
			return false;
		shown [what] = text;
		// Time.time counts whole frames of 0.02 s, so after the first Frame the line starts with
		// "[0.02 s]".
		Console.WriteLine ("[" + Time.time.ToString ("0.00") + " s] " + what + ": " + text);
		return true;
	}

	static void Frame ()
	{
		Engine.Frame ();
		GameObject logic = GameObject.Find ("GameLogic");
		// A scene built at the end of this frame starts in the next one.
		if (Show ("scene", Engine.loadedLevel) || logic == null)
			return;
		// Reached only in a scene that has GameLogic and was not built in this frame; on the menu,
		// logic is null.
		PlayerControl control = logic.GetComponent<PlayerControl> ();
		Show ("score", logic.GetComponent<myGUI> ().score);
		Show ("hp", control.GetHP () + "/" + control.GetMaxHP ());
		Show ("shurikens", control.GetProjectileCount ());
		Show ("checkpoint", control.checkpoint == null ? null : control.checkpoint.name);
		Show ("deaths", GameObject.Find ("KillZone").GetComponent<KillZone> ().playerDeaths);
		Show ("time", logic.GetComponent<Timer> ().timeText);
		foreach (GameObject go in GameObject.FindGameObjectsWithTag ("Achievement")) {
			string title = go.GetComponent<AchievementTrigger> ().achievement;
			// Engine.drawn holds what OnGUI drew in the frame just played. A title counts as shown
			// when a label with exactly that text was drawn, and HashSet.Add keeps it to one line
			// per title.
			if (Engine.drawn.Any (d => d.text == title) && achievementsShown.Add (title))
				Console.WriteLine ("[" + Time.time.ToString ("0.00") + " s] achievement shown: " + title);
		}
	}

	public static int Main ()
	{
		Scenes.Register ();
		Engine.Start ("menu");
		Frame ();
		// Labels print their text, textures their name, and boxes null, which string.Join writes
		// as empty.
		Console.WriteLine (string.Join (" / ", Engine.drawn.Select (d => d.text)));
		// The Start button, in the middle of the screen above the Exit button.
		Engine.Click (Screen.width / 2, Screen.height / 2 - 65);
		// On the 1024 by 768 screen the click lands at (512, 319) and lasts for that frame only. A
		// level asked for during that frame is built at its end, and the new level's behaviours
		// first wake in the second frame.
		Frame ();
		Frame ();
		Engine.SetAxis ("Horizontal", 1);
		bool thrown = false;
		// 3000 frames are 60 seconds of game time at 0.02 s each; loading any other scene ends the
		// loop sooner.
		for (int frame = 0; frame < 3000 && Engine.loadedLevel == "testscene"; frame++) {
			PlayerControl control = GameObject.Find ("GameLogic").GetComponent<PlayerControl> ();
			// Where the clip would play the animation event.
			Animator anim = control.transform.GetComponentInChildren<Animator> ();
			// GetBool reads a set trigger as true. Resetting the trigger before the spawn gives
			// one shuriken per trigger.
			if (anim.GetBool ("Shuriken")) {
				anim.ResetTrigger ("Shuriken");
				control.transform.GetComponentInChildren<HeroAnimation> ().SpawnShuriken ();
			}
			// Press marks the button down only when it was not already held, so GetButtonDown is
			// true for one frame. The thrown flag limits the run to one throw, and every later
			// frame releases the button.
			if (control.GetProjectileCount () > 0 && !thrown) {
				Engine.Press ("Shuriken");
				thrown = true;
			} else
				Engine.Release ("Shuriken");
			Frame ();
		}
		Engine.SetAxis ("Horizontal", 0);
		// Statistics is static, so what the level stored survives the switch to the menu.
		Console.WriteLine ("statistics: score " + Statistics.score + ", kills " + Statistics.kills + ", deaths " + Statistics.deaths + ", time " + Statistics.time + ", achievements: " + string.Join (", ", Statistics.achievements.Select (a => a.achievement)));
		// The Exit button.
		Engine.Click (Screen.width / 2, Screen.height / 2 + 65);
		// The click lands at (512, 449), 130 pixels below the Start click.
		Frame ();
		Console.WriteLine (Engine.quit ? "quit" : "still running");
		// Engine.Start reset quit, so 0 means Application.Quit was called during this run.
		return Engine.quit ? 0 : 1;
	}
}
