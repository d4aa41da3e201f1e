using UnityEngine;

//This script manages an array of platform prefabs relative to the current object's position
public class PlatformChain : MonoBehaviour
{

	public GameObject platform;
	public int numberOfPlatforms;
	public Material platformBaseMaterial;
	public PhysicsMaterial2D physicsMaterial;
	public PhysicsMaterial2D noFrictionMaterial;


	//Disable collider -  doesn't disable gizmos
	public bool noCollider;
	public bool noBase;
	public bool noGizmos;
	public float baseYPosition;



	void Awake ()
	{
		//Instantiate platforms
		for (int i = 0; i <= numberOfPlatforms; i++) {
			GameObject newPlatform = (GameObject)Instantiate (platform, transform.position + i * Vector3.right * platform.renderer.bounds.size.x, transform.rotation);
			//Parent
			newPlatform.transform.parent = this.gameObject.transform;
		}

		if (!noCollider) {

            
			//Add collider - holy shit MAGIC
			this.gameObject.AddComponent ("BoxCollider2D");
			BoxCollider2D group = this.GetComponent<BoxCollider2D> ();
			// The collider is centred on the middle of the chain; with 4 extra tiles of width 2,
			// the centre shifts 4 to the right and the size grows by 8.
			group.center += (numberOfPlatforms * Vector3.right * platform.renderer.bounds.size.x / 2).toVector2 ();
			group.size = (platform.renderer.bounds.size + numberOfPlatforms * Vector3.right * platform.renderer.bounds.size.x).toVector2 ();
			group.sharedMaterial = physicsMaterial;
			
			//Disable and re-enable collider to apply the friction 
			//Don't know if this is high performance cost
			group.enabled = false;
			group.enabled = true;

            
            
			GameObject noFrictionCollider = transform.FindChild("noFriction").gameObject;
            noFrictionCollider.gameObject.AddComponent("BoxCollider2D");
            //Do the same for 0 collider
            
			BoxCollider2D group2 = noFrictionCollider.GetComponent<BoxCollider2D> ();
			group2.center += (numberOfPlatforms * Vector3.right * platform.renderer.bounds.size.x / 2).toVector2 ();
			// The friction-free collider is 0.1 wider and 0.1 shorter than the main one, so the
			// hero slides against its sides instead of sticking.
			group2.size = (platform.renderer.bounds.size + numberOfPlatforms * Vector3.right * platform.renderer.bounds.size.x+Vector3.right*.1f-Vector3.up*.1f).toVector2 ();
			group2.sharedMaterial = noFrictionMaterial;

        group2.enabled = false;
        group2.enabled = true;
		}

	


        
            //Make bottom cuboid	
            if (!noBase)
            {
                GameObject bottom = GameObject.CreatePrimitive(PrimitiveType.Cube);
                // The base cube is visual only; its collider is disabled.
                bottom.collider.enabled = false;
                bottom.transform.parent = this.transform;

                bottom.transform.position = transform.position + numberOfPlatforms * Vector3.right * platform.renderer.bounds.size.x / 2 + Vector3.down * baseYPosition;
                
                
				
                // The base's depth component is dropped by toVector2, leaving z scale at 0.
                bottom.transform.localScale = (platform.renderer.bounds.size + numberOfPlatforms * Vector3.right * platform.renderer.bounds.size.x + Vector3.down * 14.8f).toVector2();
                
                bottom.renderer.material = platformBaseMaterial;
            }
        }
      
	
	
	
	//I guess this is only to see the size of the whole thing
	public void OnDrawGizmos ()
	{
		if (!noGizmos) {
			Gizmos.color = new Color (1, 1, 1, .5f);
			// Draws the same area the chain collider covers.
			Gizmos.DrawCube (transform.position + numberOfPlatforms * Vector3.right * platform.renderer.bounds.size.x / 2, platform.renderer.bounds.size + numberOfPlatforms * Vector3.right * platform.renderer.bounds.size.x);
		}
	}
	
}
