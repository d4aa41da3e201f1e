/*
 * Ends a level when a collider whose name contains "hero" enters. It stops the GameLogic timer,
 * grants time achievements, then loads the next level at once or runs a countdown. The countdown
 * freezes the player, plays a particle effect and drives an OnGUI white fade and audio drop. It
 * then copies stats into Statistics before loading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class WinTrigger : MonoBehaviour {
	public string nextLevel;
	public bool instantTeleport;
	public ParticleSystem particleEffect;
	public GameObject killTrigger;
	public AchievementTrigger under210;
	public AchievementTrigger under155;
	private bool fadeOut;
	private float fadeOutSpeed;
	Color white = myGUI.ColorFromRGBA(225, 234, 255, 0);   
	private GameObject cam;
	public void OnTriggerEnter2D(Collider2D c) {
		if(c.name.Contains("hero")) { 
			var stopWatch=GameObject.Find("GameLogic").GetComponent<Timer>();
			stopWatch.Stop();
			// The first threshold is 135 seconds; the inner 120-second check only runs once that
			// passes.
			if(stopWatch.timeInSeconds<(2*60+15)) {
				under210.GetChiev();
				if(stopWatch.timeInSeconds<(2*60+00)) {
					under155.GetChiev();
				}
			}
			if (instantTeleport) {
				Application.LoadLevel(nextLevel);
			}
			else {
				StartCoroutine(Countdown()); 
				}
			}
		}
	IEnumerator Countdown() { 
		PlayerControl ps=GameObject.Find("GameLogic").GetComponent<PlayerControl>();
		// Kinematic keeps physics from moving the player while the effect plays.
		ps.active=false; ps.rigidbody2D.isKinematic=true; Instantiate(killTrigger); 
		Instantiate(particleEffect,new Vector3(ps.position.x,ps.position.y-2.1f,ps.position.z-1f),particleEffect.transform.rotation); fadeOut=true; 
		yield return new WaitForSeconds(particleEffect.duration); 
		CalculateStats();
		Application.LoadLevel(nextLevel);
	}
	public void OnGUI() {
		if(fadeOut) {
			myGUI.DrawQuad(GameUtilities.fullScreen,white);
			// OnGUI runs once per GUI event; the fade steps only on the frame's repaint.
			if(Event.current.type==EventType.Repaint) {
				white.a+=fadeOutSpeed*Time.deltaTime;
				cam.audio.volume-=0.012f*Time.deltaTime;
			}
		}
	}
	public void Start() {
		// Alpha climbs to 0.6 as the effect ends; a 2-second effect fades at 0.3 per second.
		fadeOutSpeed=0.6f/particleEffect.duration;
		cam=GameObject.Find("Main Camera");
	}
	private void CalculateStats() {
		// A new list replaces any list left by an earlier call.
		Statistics.achievements= new List<AchievementTrigger>();
		foreach (var go in GameObject.FindGameObjectsWithTag("Achievement")) {
			Statistics.achievements.Add(go.GetComponent<AchievementTrigger>());
		}
		Statistics.ParseAchievements();
		Statistics.score=GameObject.Find("GameLogic").GetComponent<myGUI>().score;
		Statistics.kills=GameObject.Find("GameLogic").GetComponent<myGUI>().kills;
		Statistics.deaths=GameObject.Find("KillZone").GetComponent<KillZone>().playerDeaths;
		Statistics.time=GameObject.Find("GameLogic").GetComponent<Timer>().timeText;
	}
}
