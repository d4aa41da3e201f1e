using UnityEngine;
using System.Collections;

public class Hero : Controllable
{

	Animator anim;
	Transform	groundCheck;
	Transform groundCheck2;
    HeroAnimation heroAnim;
    myGUI gui;

    bool unhandledJumpCommand = false;
	//Whether Hero faces right or left
	public bool facingRight = true;
	public float jumpForce;
	public float maxSpeedWalking;
    public float maxSpeedBlocking;

    float maxSpeed;
    public float moveForce;



	public float maxDistanceFromDamageSource;
	public Material tintMaterial;
	public Material defaultMaterial;
    public float throwBackForce;

	public int shurikens = 0;
	public bool wanking = false;

    float _hp;
    float _maxHp;
    

	/// <summary>
	/// Setting hp also pushes the value to the Healthbar component, so always assign through this
	/// property.
	/// </summary>
	public float hp {
		get {
			return _hp;
		}
		set {
			_hp = value;
			GetComponent<Healthbar> ().hp = value;
		}
	}

	public float maxHp {
		get {
			return _maxHp;
		}
		set {
			_maxHp = value;
			GetComponent<Healthbar> ().maxhp = value;
		}
	}



	public float upSlashDamage;
	public float downSlashDamage;
	public AttackActive currentAttack;

	public enum AttackActive
	{
		None,
		UpSlash,
		DownSlash
	}


	bool blocking = false;

    bool grounded;
  
	//Register for checkpoints
	Checkpoint checkPoint;
	//Where Hero respawns until a checkpoint is reached
	Vector3 startPosition;
    public AudioSource rockHit;
    public override void AwakeIfActive ()
	{
	
        //Link components to fields
		anim = GetComponentInChildren<Animator> ();
		groundCheck = GameObject.Find ("heroGrounded").transform;
		groundCheck2 = GameObject.Find ("heroGrounded2").transform;
        heroAnim = GetComponentInChildren<HeroAnimation>();
        gui = GameObject.Find("GameLogic").GetComponent<myGUI>();
        maxSpeed = maxSpeedWalking;
       
	}

	public float startHP;

	public void Start ()
	{
		// Assigns maxHp first through the chained assignment, then hp, so the Healthbar receives
		// both.
		hp = maxHp = startHP;
		startPosition = transform.position;
	}

	public override void UpdateIfActive ()
	{

		//Determine if Hero is grounded
        
		grounded = Physics2D.Linecast (transform.position, groundCheck.position, 1 << LayerMask.NameToLayer ("Ground"))
                    || Physics2D.Linecast(transform.position, groundCheck2.position, 1 << LayerMask.NameToLayer("Ground"));


        
		if (grounded && heroAnim.isInJumpingAnimation) {
           
			anim.SetTrigger ("EndJump");
			heroAnim.isInJumpingAnimation = false;
		}

		float currentUpSlashProgress = heroAnim.upSlashAnimationProgress;
		float currentDownSlashProgress = heroAnim.downSlashAnimationProgress;	
        

		if (Input.GetButtonDown ("Jump") && grounded) {


			//Reset the EndJump trigger so it does not remain active for when Hero is in the air.
			//This happened once, and seems to have fixed the problem.
			anim.ResetTrigger ("EndJump");
        
			unhandledJumpCommand = true;
		}

		if (Input.GetButton ("Block")) {
			if (!blocking) {
				blocking = true;

				//Start Blocking
				anim.ResetTrigger ("StopBlocking");
				anim.SetTrigger ("Blocking");
               
			}
		} else if (blocking) {
			//Stop Blocking
			blocking = false;
			anim.ResetTrigger ("Blocking");
			anim.SetTrigger ("StopBlocking");
           
		}

		if (Input.GetButtonDown ("Attack") && !blocking) {

			// An attack pressed after 30% of an upslash queues the follow-up downslash instead of
			// restarting the upslash.
			if (currentUpSlashProgress >= 0.3 && currentUpSlashProgress < 1) {
				//Queue a downslash following the current upslash
				anim.SetBool ("DownSlashQueued", true);
            
			} else if (heroAnim.IsAllClear ()) {
				//Start a fresh upslash
				anim.SetTrigger ("UpSlash");
				//Remove a queued downslash
				anim.SetBool ("DownSlashQueued", false);
			
                
			}
            
          
		}

		//Activate attacking hitbox
		//When current value exceeds 1d, a loop will occur and attack will be reenabled (bad cheesy solution)
		if (currentUpSlashProgress > 0 && currentUpSlashProgress < .42)
			activateAttack (AttackActive.UpSlash);
		else if (currentDownSlashProgress > 0 && currentDownSlashProgress < .3)
			activateAttack (AttackActive.DownSlash);
		else
			activateAttack (AttackActive.None);


		if (Input.GetButtonDown ("Shuriken")) {
			//Shurikens?
			if ((shurikens > 0 || wanking) && !heroAnim.isShurikenPlaying && currentUpSlashProgress >= 1f && currentDownSlashProgress >= 1f) {

				//Not possible to throw shuriken while slashing
                heroAnim.PlaySound(3);
				anim.SetTrigger ("Shuriken");
			}
		}

	}

	public void activateAttack (AttackActive attack)
	{
		currentAttack = attack;
	}

	//Execute fixed timestep update
	public override void FixedUpdateIfActive ()
	{


		//Move Hero horizontally

		float horizontal = Input.GetAxisRaw ("Horizontal");

        //Set appropriate speed
        maxSpeed = blocking ? maxSpeedBlocking : maxSpeedWalking;

		//Set speed parameter in Animator
		anim.SetFloat ("Speed", Mathf.Abs (horizontal));

		// Force is added only while velocity along the input direction is below maxSpeed;
		// reversing direction always gets force.
		if (horizontal * rigidbody2D.velocity.x < maxSpeed)
			// Add a force to the right
			rigidbody2D.AddForce (Vector2.right * horizontal * moveForce);
			
		//Limit velocity
		if (Mathf.Abs (rigidbody2D.velocity.x) > maxSpeed)
			//Limit horizontal velocity
			rigidbody2D.velocity = new Vector2 (Mathf.Sign (rigidbody2D.velocity.x) * maxSpeed, rigidbody2D.velocity.y);
			
		//Turn around
		if (horizontal > 0 && !facingRight)
			Flip ();
		//Turn back again
		else if (horizontal < 0f && facingRight)
			Flip ();

		//Jump
		// If the jump button is pressed and the hero is grounded then the hero should jump.
		if (unhandledJumpCommand) {
			rigidbody2D.AddForce (Vector2.up * jumpForce);
			anim.SetTrigger ("Jump");
         
			unhandledJumpCommand = false;
		}
	

	}

	public void Flip ()
	{
		// Switch whether the hero is facing right or facing left.
		facingRight = !facingRight;

		// Flip the hero objects x-scale by multiplying it with a negative one.
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}


	public override void TakeDamage (float damage, Vector2 source)
	{
		// Any damage attempt, even one out of range, disables the no-damage achievement.
		dontgethit.Disable ();
      
        //Check if close enough to the damage source
		if (Vector2.Distance (transform.position, source) <= maxDistanceFromDamageSource) {


         
			StartCoroutine (Flash ());
            
			// Blocking halves both the damage and the knockback force.
			if (!blocking) {
				//Yay inheritance
				ThrowBack (source, throwBackForce);
                hp -= damage;
			}
            else
            {
                //Less for block!
                ThrowBack(source, throwBackForce/2f);
                hp -= damage / 2f;
            }

			if (hp <= 0)
				Die ();
		}


	}

	//Ignorer the proximity condition. GLOBAL DAMAGE
	public void TakeDamageGlobal (float damage, Vector2 source)
	{
		dontgethit.Disable ();

		StartCoroutine (Flash ());
      
	
		if (!blocking) {
			//Yay inheritance
			ThrowBack (source, throwBackForce);
            hp -= damage;
		}
        else
        {
            //Less for block!
            ThrowBack(source, throwBackForce/2f);
            hp -= damage / 2f;
        }

		if (hp <= 0)
			Die ();
		
		

	}

	public KillZone killer;
	//Die - restore health and revert to the last checkpoint
	public void Die ()
	{
		//Hacky disable collision so we don't activate shit. Still better than destroying and instantiating
		GetComponent<Collider2D> ().enabled = false;
        
		// Death restores full health instead of destroying the hero.
		hp = maxHp;

        killer.playerDeaths++;
		//Revert to last checkpoint, or to the start before any
		transform.position = checkPoint != null ? checkPoint.gameObject.transform.position : startPosition;
		
		GetComponent<Collider2D> ().enabled = true;
        StartCoroutine(SubtractScore());


	}

    IEnumerator SubtractScore()
    {
        //Fake delay
        yield return new WaitForSeconds(.3f);
        gui.AddScore(-1000);
    }

	public void ThrowBack (Vector2 source, float force)
	{
		// Knockback always pushes away from the source and upward at 45 degrees.
		if (source.x < this.transform.position.x)
			rigidbody2D.AddForce ((Vector2.up + Vector2.right) * force);

		else
			rigidbody2D.AddForce ((Vector2.up - 1 * Vector2.right) * force);
	}

	//Make the player flash red
	public IEnumerator Flash ()
	{
		
		//Make the player flash
		SpriteRenderer[] sr = GetComponentsInChildren<SpriteRenderer> ();
		foreach (SpriteRenderer r in sr)
			r.material = tintMaterial;

		
		
		yield return new WaitForSeconds (.15f);
		
		foreach (SpriteRenderer r in sr)
			r.material = defaultMaterial;
		
		
	}


	//Hitboxes
	//Slash attacks
	public void OnTriggerStay2D (Collider2D c)
	{
		// Touching any object named AttackTrigger sends Attack to its parent every physics step
		// the overlap lasts.
		if (c.name == "AttackTrigger") {
			//Attack
			c.gameObject.transform.parent.SendMessage ("Attack");
		}
		
		
	}

	public override int getHP ()
	{
		// Rounds up, so 0.5 hp reports as 1.
		return (int)Mathf.Ceil (hp);
	}

	public override int getMaxHP ()
	{
		return (int)Mathf.Ceil (maxHp);
	}
	#region Projectiles
	public override int getProjectileCount ()
	{
		return shurikens;
	}
	#endregion

	bool hitByGroundBlade = false;
	bool hitByRock = false;


	//Other Trigger events
	public AchievementTrigger shishKebab;
	public AchievementTrigger rockHead;
	public AchievementTrigger dontgethit;
    
	public void OnTriggerEnter2D (Collider2D c)
	{
		// Each hazard sets its own flag for one second, so a long overlap deals damage only once
		// per second.
		if (c.name.Contains ("groundblade") && !hitByGroundBlade) {
			shishKebab.GetChiev ();

			TakeDamageGlobal (4f, c.transform.position);
			StartCoroutine (ResetHitByGroundBlade ());
        } else if (c.name.Contains ("Rock") && !hitByRock) {

			rockHead.GetChiev ();
            //Play Sound
            rockHit.Play();
			TakeDamageGlobal (Rock.damage, c.transform.position);
            
			StartCoroutine (ResetHitByRock ());
		}

		//Collect sanuriken
		else if (c.name.Contains ("shuriken_collectible") && shurikens < 9) {
			shurikens++;
			Destroy (c.gameObject);
            //Play sound
            heroAnim.PlaySound(2);
		} else if (c.name.Contains ("Checkpoint")) {
            // A disabled checkpoint keeps the previous one.
            checkPoint = c.gameObject.GetComponent<Checkpoint>().isEnabled() ? c.gameObject.GetComponent<Checkpoint>().SetCheckpoint() : checkPoint;
		
		}
	}

	IEnumerator ResetHitByGroundBlade ()
	{
		hitByGroundBlade = true;
		yield return new WaitForSeconds (1f);
		hitByGroundBlade = false;

	}

	IEnumerator ResetHitByRock ()
	{
		hitByRock = true;
        yield return new WaitForSeconds(1f);
        
		
		hitByRock = false;
		
	}

	public override Checkpoint getCheckpoint ()
	{
		return checkPoint;
	}

	public override void Disable ()
	{
		anim.SetFloat ("Speed", 0);
	}
}
