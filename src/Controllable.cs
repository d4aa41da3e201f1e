using UnityEngine;

/// <summary>
/// Base for anything PlayerControl drives: Unity callbacks are forwarded to the IfActive methods
/// only while isActive is true.
/// </summary>
public abstract class Controllable : MonoBehaviour
{
    
	//This can be turned on and off to allow other players to control the hero
	//"isActive is public while " Active" is not.... because fuck unity

	bool _isActive = true;
    public Controllable()
    {
        this.isActive = true;
    }

	public bool isActive {
		get {
			return _isActive;
		}
		// Any false assignment calls Disable, even if already inactive.
		set {
			_isActive = value;
			if (!isActive)
				this.Disable ();
		}
	}

	/// <summary>
	/// Hook called whenever control is turned off, for example to stop the walking animation.
	/// </summary>
	public virtual void Disable ()
	{
		//Only specified for HEro ttm
	}

	//Only applies the action if the target is active

	//Arguments cannot be taken away (overriding) --prototyped, not instantiated, Base classes need argument signature so that you can override them
	public virtual void TakeDamage (float damage, Vector2 source)
	{
      
	}

	//Receive MessageS

	public void Awake ()
	{
		// An object inactive at Awake never runs AwakeIfActive, so its fields stay unset if it is
		// activated later.
		if (isActive)
			AwakeIfActive ();
	}

	public void Update ()
	{
		if (isActive)
			UpdateIfActive ();
	}

	public void FixedUpdate ()
	{
		if (isActive)
			FixedUpdateIfActive ();
	}

	//Implement the specific behaviour here as if it was normal (therefore protected) 
	public abstract void AwakeIfActive ();

	public abstract void UpdateIfActive ();

	public abstract void FixedUpdateIfActive ();




	public abstract int getProjectileCount ();

	public abstract int getHP ();

	public abstract int getMaxHP ();

	public abstract Checkpoint getCheckpoint ();
}
