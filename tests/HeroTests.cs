/*
 * Drives the hero through input: SetAxis moves it, and Press, Release and Play.Tap work its
 * buttons. The tests then check its velocity, animator parameters, sounds, health and checkpoint.
 * Tap presses, runs one frame and releases, so a button is down for exactly that frame. Some tests
 * set HeroAnimation's slash progress fields directly to put an attack at a chosen point. Damage is
 * dealt through TakeDamage with a source position, which decides the push direction and whether
 * the hit lands.
 */
using UnityEngine;
using Xunit;

/// <summary>The hero in example/'s level, driven through PlayerControl with input.</summary>
public class HeroTests
{

	[Fact]
	public void WalkTurnAndJump ()
	{
		Hero hero = Play.Level ();
		Animator anim = hero.GetComponentInChildren<Animator> ();
		Engine.SetAxis ("Horizontal", 1);
		// Each frame while walking right, the x velocity stays between 0 and the walking top
		// speed.
		for (int i = 0; i < 30; i++) {
			Engine.Frame ();
			Assert.InRange (hero.rigidbody2D.velocity.x, 0, hero.maxSpeedWalking);
		}
		// After 30 frames the animator's Speed has reached 1.
		Assert.Equal (1, anim.GetFloat ("Speed"));
		Engine.SetAxis ("Horizontal", -1);
		// One frame of left input turns the hero: facingRight goes false and the x scale turns
		// negative.
		Engine.Frame ();
		Assert.False (hero.facingRight);
		Assert.True (hero.transform.localScale.x < 0);

		Engine.SetAxis ("Horizontal", 0);
		// A tap with no horizontal input gives upward velocity and sets the Jump trigger.
		Play.Tap ("Jump");
		Engine.Frame ();
		Assert.True (hero.rigidbody2D.velocity.y > 0 && anim.GetBool ("Jump"));
		// With the jump animation started through Jump(), another tap must not set the trigger
		// again.
		anim.ResetTrigger ("Jump");
		hero.GetComponentInChildren<HeroAnimation> ().Jump ();
		Play.Tap ("Jump");
		Engine.Frame ();
		Assert.False (anim.GetBool ("Jump"));
		// After 100 frames EndJump is set and the jumping flag is clear.
		Play.Frames (100);
		Assert.True (anim.GetBool ("EndJump"));
		Assert.False (hero.GetComponentInChildren<HeroAnimation> ().isInJumpingAnimation);
	}

	[Fact]
	public void BlockSlowsTheHeroAndHalvesDamageAndKnockBack ()
	{
		Hero hero = Play.Level ();
		Animator anim = hero.GetComponentInChildren<Animator> ();
		Engine.Press ("Block");
		Engine.SetAxis ("Horizontal", 1);
		// Thirty frames of walking while blocking settle the x velocity at the blocking top speed.
		Play.Frames (30);
		Assert.True (anim.GetBool ("Blocking"));
		Assert.Equal (hero.maxSpeedBlocking, hero.rigidbody2D.velocity.x, 4);
		// Velocity is zeroed so that the knock-back alone shows in it.
		hero.rigidbody2D.velocity = new Vector2 (0, 0);
		// Blocking halves the hit of 4, so hp goes from 10 to 8. The push is halved too, and since
		// AddForce adds force / mass × fixedDeltaTime, the y velocity is throwBackForce / 2 ×
		// fixedDeltaTime.
		hero.TakeDamage (4, hero.transform.position + Vector3.right);
		Assert.Equal (8, hero.hp);
		Assert.Equal (hero.throwBackForce / 2 * Time.fixedDeltaTime, hero.rigidbody2D.velocity.y, 4);
		Engine.Release ("Block");
		Engine.Frame ();
		Assert.True (anim.GetBool ("StopBlocking"));
	}

	[Fact]
	public void AttackStartsOrQueuesSlashesAndHitsTheAttackTriggersOwner ()
	{
		Hero hero = Play.Level ();
		Animator anim = hero.GetComponentInChildren<Animator> ();
		HeroAnimation heroAnim = hero.GetComponentInChildren<HeroAnimation> ();
		// The tap starts an up-slash at once, with nothing queued yet.
		Play.Tap ("Attack");
		Assert.True (anim.GetBool ("UpSlash"));
		Assert.False (anim.GetBool ("DownSlashQueued"));
		// At 20% progress the up-slash counts as the active attack.
		heroAnim.upSlashAnimationProgress = .2f;
		Engine.Frame ();
		Assert.Equal (Hero.AttackActive.UpSlash, hero.currentAttack);
		// At 50% a second tap queues the down-slash, and the up-slash no longer counts as active.
		heroAnim.upSlashAnimationProgress = .5f;
		Play.Tap ("Attack");
		Assert.True (anim.GetBool ("DownSlashQueued"));
		Assert.Equal (Hero.AttackActive.None, hero.currentAttack);
		// With the up-slash done and the down-slash 10% in, the down-slash is active.
		heroAnim.upSlashAnimationProgress = 1;
		heroAnim.downSlashAnimationProgress = .1f;
		Engine.Frame ();
		Assert.Equal (Hero.AttackActive.DownSlash, hero.currentAttack);

		// The trigger is a child of the Receiver's object. The hero's body lets the physics step
		// report their overlap, and the owner must get Attack twice over three frames.
		Receiver owner = new GameObject ("Enemy").AddComponent<Receiver> ();
		Play.Box ("AttackTrigger", hero.transform.position, true).transform.parent = owner.transform;
		Play.Frames (3);
		Assert.Equal (2, owner.attacks);
	}

	[Fact]
	public void PickUpAndThrowAShuriken ()
	{
		Hero hero = Play.Level ();
		HeroAnimation heroAnim = hero.GetComponentInChildren<HeroAnimation> ();
		// At the collectible's x and 1.5 high, the hero overlaps it within one frame. It gains a
		// star, plays the third sound and the collectible is removed.
		hero.transform.position = new Vector3 (GameObject.Find ("shuriken_collectible").transform.position.x, 1.5f);
		Engine.Frame ();
		Assert.Equal (1, hero.shurikens);
		Assert.Same (heroAnim.sounds [2], heroAnim.audio.clip);
		Assert.Null (GameObject.Find ("shuriken_collectible"));

		// Holding left during the tap sets the throw direction; the axis is cleared right after.
		Engine.SetAxis ("Horizontal", -1);
		Play.Tap ("Shuriken");
		Engine.SetAxis ("Horizontal", 0);
		Assert.True (hero.GetComponentInChildren<Animator> ().GetBool ("Shuriken"));
		Assert.Same (heroAnim.sounds [3], heroAnim.audio.clip);
		// SpawnShuriken is called directly; it uses the star and spawns it 1.12 below the hero.
		heroAnim.SpawnShuriken ();
		Assert.Equal (0, hero.shurikens);
		GameObject star = GameObject.Find ("Shuriken(Clone)");
		Assert.Equal (hero.transform.position.y - 1.12f, star.transform.position.y, 4);
		// Two frames later the star flies left, and the throw's playing flag clears within ten
		// frames more.
		Play.Frames (2);
		Assert.True (star.rigidbody2D.velocity.x < 0);
		Assert.True (heroAnim.isShurikenPlaying);
		Play.Frames (10);
		Assert.False (heroAnim.isShurikenPlaying);
	}

	[Fact]
	public void DamageFlashesAndPushesAndDeathRespawnsAtTheCheckpoint ()
	{
		Hero hero = Play.Level ();
		myGUI gui = Play.Get<myGUI> ("GameLogic");
		Transform checkpoint = GameObject.Find ("Checkpoint").transform;
		// Touching the checkpoint records it on the hero.
		hero.transform.position = checkpoint.position;
		Engine.Frame ();
		Assert.Same (checkpoint.GetComponent<Checkpoint> (), hero.getCheckpoint ());

		// From (10, 1.5), a hit of 4 from one unit to the right leaves 6 hp. It pushes the hero
		// left and up by throwBackForce × fixedDeltaTime on each axis.
		hero.transform.position = new Vector3 (10, 1.5f);
		hero.rigidbody2D.velocity = new Vector2 (0, 0);
		hero.TakeDamage (4, hero.transform.position + Vector3.right);
		Assert.Equal (6, hero.GetComponent<Healthbar> ().hp);
		float push = hero.throwBackForce * Time.fixedDeltaTime;
		Assert.Equal (new Vector2 (-push, push), hero.rigidbody2D.velocity);
		SpriteRenderer sprite = hero.GetComponentInChildren<SpriteRenderer> ();
		// The sprite swaps to the tint material and is back to the default within nine frames.
		Assert.Same (hero.tintMaterial, sprite.material);
		Play.Frames (9);
		Assert.Same (hero.defaultMaterial, sprite.material);

		// 1500 points come first so the death shows in the score: it stays 1500 for 10 frames,
		// then drops to 500.
		gui.AddScore (1500);
		// A hit of 6 on 6 hp kills: hp refills to max, the hero goes back to the checkpoint and
		// killer's playerDeaths is 1.
		hero.TakeDamage (6, hero.transform.position);
		Assert.Equal (hero.maxHp, hero.hp);
		Assert.Equal (checkpoint.position, hero.transform.position);
		Assert.Equal (1, hero.killer.playerDeaths);
		Play.Frames (10);
		Assert.Equal (1500, gui.score);
		Play.Frames (10);
		Assert.Equal (500, gui.score);

		// Before any checkpoint, death respawns the hero where the level began.
		hero = Play.Level ();
		hero.transform.position = new Vector3 (3, 1.5f);
		hero.TakeDamage (10, hero.transform.position);
		Assert.Equal (new Vector3 (0, 1.5f), hero.transform.position);
		Assert.Equal (1, hero.killer.playerDeaths);
	}

	[Fact]
	public void PlayerControlDrivesTheHeroOnlyWhileActiveAndHandsOnItsState ()
	{
		Hero hero = Play.Level ();
		PlayerControl control = Play.Get<PlayerControl> ("GameLogic");
		// While inactive, five frames of right input leave both the x velocity and the animator's
		// Speed at 0.
		control.active = false;
		Engine.Frame ();
		Engine.SetAxis ("Horizontal", 1);
		Play.Frames (5);
		Assert.Equal (0, hero.rigidbody2D.velocity.x);
		Assert.Equal (0, hero.GetComponentInChildren<Animator> ().GetFloat ("Speed"));
		control.active = true;
		Play.Frames (5);
		Assert.True (hero.rigidbody2D.velocity.x > 0);

		// An hp of 7.5 is reported as 8 by GetHP.
		hero.hp = 7.5f;
		hero.shurikens = 3;
		Assert.Equal ((8, 10, 3), (control.GetHP (), control.GetMaxHP (), control.GetProjectileCount ()));
		// PlayerControl hands on the hero's transform, body, position and checkpoint.
		Assert.Same (hero.transform, control.transform);
		Assert.Same (hero.rigidbody2D, control.rigidbody2D);
		Assert.Equal (hero.transform.position, control.position);
		Assert.Same (hero.getCheckpoint (), control.checkpoint);
		// Damage from the hero's own position takes the full 1, from 7.5 to 6.5.
		control.TakeDamage (1, hero.transform.position);
		Assert.Equal (6.5f, hero.hp);

		// Layers 10 and 12 are a pair that PlayerControl ignores: no pickup.
		hero.gameObject.layer = 10;
		// Physics2D drops trigger contacts between ignored layer pairs, so neither side gets a
		// message and the count stays 3.
		Play.Box ("shuriken_collectible", hero.transform.position, true).layer = 12;
		Play.Frames (2);
		Assert.Equal (3, hero.shurikens);
	}

	[Fact]
	public void HeroRules ()
	{
		Hero hero = Play.Level ();
		Animator anim = hero.GetComponentInChildren<Animator> ();
		// No attack while blocking; no throw without stars, nor mid-slash.
		Engine.Press ("Block");
		Play.Tap ("Attack");
		Engine.Release ("Block");
		Play.Tap ("Shuriken");
		hero.shurikens = 1;
		hero.GetComponentInChildren<HeroAnimation> ().downSlashAnimationProgress = .5f;
		Play.Tap ("Shuriken");
		Assert.False (anim.GetBool ("UpSlash") || anim.GetBool ("Shuriken"));
		// At 9 stars the pickup stays.
		hero.shurikens = 9;
		// Standing 0.3 above the collectible overlaps it for two frames.
		hero.transform.position = GameObject.Find ("shuriken_collectible").transform.position + Vector3.up * .3f;
		Play.Frames (2);
		Assert.Equal (9, hero.shurikens);
		Assert.NotNull (GameObject.Find ("shuriken_collectible"));

		// Out of range: no damage, but no-hit is lost.
		hero.TakeDamage (4, hero.transform.position + Vector3.right * (hero.maxDistanceFromDamageSource + 1));
		Assert.Equal (10, hero.hp);
		hero.dontgethit.GetChiev ();
		Assert.False (hero.dontgethit.earned);

		// The groundblade hurts once a second, however often it is entered; so does a rock.
		Vector3 blade = GameObject.Find ("groundblade").transform.position;
		// Entering, leaving and entering again within a few frames costs only one blade hit: hp
		// goes from 10 to 6.
		for (int i = 0; i < 2; i++) {
			hero.transform.position = new Vector3 (blade.x, 1.5f);
			Play.Frames (2);
			hero.transform.position = new Vector3 (blade.x - 5, 1.5f);
			Play.Frames (2);
		}
		Assert.Equal (6, hero.hp);
		Assert.True (hero.shishKebab.earned);
		// A rock on the hero takes 4 more, from 6 to 2, earns rockHead and plays the hit sound.
		Object.Instantiate (Play.Get<RockSpawner> ("RockSpawner").rock, hero.transform.position, Quaternion.identity);
		Engine.Frame ();
		Assert.Equal (2, hero.hp);
		Assert.True (hero.rockHead.earned && hero.rockHit.isPlaying);

		// A disabled checkpoint leaves the one the hero has.
		Checkpoint first = GameObject.Find ("Checkpoint").GetComponent<Checkpoint> ();
		hero.transform.position = first.transform.position;
		Engine.Frame ();
		// The second checkpoint's box is still enabled and overlaps the hero, but its disabled
		// component does not take over.
		var second = Play.Box ("Checkpoint 2", new Vector3 (-3, 1.5f), true).AddComponent<Checkpoint> ();
		second.enabled = false;
		hero.transform.position = second.transform.position;
		Play.Frames (2);
		Assert.Same (first, hero.getCheckpoint ());
	}
}
