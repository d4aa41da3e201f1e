/*
 * Sends Die to anything entering the trigger; an entering AttackTrigger also earns an achievement
 * and adds a counted death.
 */
using UnityEngine;

public class KillZone : MonoBehaviour {

	public AchievementTrigger ah;
    public int playerDeaths;

	public void OnTriggerEnter2D(Collider2D c){

        //Kill components
		c.gameObject.SendMessage("Die");
        
        if (c.name.Contains("AttackTrigger"))
        {
            ah.GetChiev();
            playerDeaths++;
        }
    }

    
}
