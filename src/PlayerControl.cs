/*
 * Forwards frame callbacks and player queries to a Controllable character. Each Update copies the
 * active flag onto the character before calling its Update, so its IfActive hooks run only while
 * active; Awake and FixedUpdate are passed through. Awake also turns off collisions between
 * several fixed layer pairs.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour
{

	public Controllable character;
	
	
	public bool active;

	
	void Awake ()
	{

		character.Awake ();

		//ewww gross code

		//Don't collide with Island, BottleBorders or enemies.

		//ENEMIES CAN COLLIDE WITH ISLAND & DEATHCOLLIDER
		//Enemies always stay behind player
		Physics2D.IgnoreLayerCollision(8,9);
		
		//Collide with these, but don't on Island
		Physics2D.IgnoreLayerCollision(9,10);
		Physics2D.IgnoreLayerCollision(12,9);
		Physics2D.IgnoreLayerCollision(12,13);
        Physics2D.IgnoreLayerCollision(12, 12);

        Physics2D.IgnoreLayerCollision(12, 11);
       
        Physics2D.IgnoreLayerCollision(12, 10);
   
                //Bottleborders
        Physics2D.IgnoreLayerCollision(14, 11);
	}

	void Update ()
	{
		
	
        // While active is false this assignment runs the character's Disable hook again on every
        // frame.
        character.isActive = active;

        character.Update();
	}

	void FixedUpdate ()
	{
        character.FixedUpdate();
	}

	public Vector3 position {
		get {
			return character.transform.position;
		}
		set {
			character.transform.position = value;
		}
	}

	public Transform transform {
		get {
			return character.transform;
		}
	}

	public void TakeDamage (float damage, Vector2 source)
	{
		character.TakeDamage (damage, source);
	}

	public int GetHP ()
	{
		return character.getHP ();
	}

	public int GetMaxHP ()
	{
		return character.getMaxHP ();
	}

	public int GetProjectileCount ()
	{
		return character.getProjectileCount ();
	}



	public Checkpoint checkpoint {
		get {
			return character.getCheckpoint();
		}
	}

	/// <summary>
	/// Hides the inherited rigidbody2D so callers get the character's body instead of this
	/// object's.
	/// </summary>
	public new Rigidbody2D rigidbody2D {
		get {
			return character.rigidbody2D;
		}
	}

}
