/*
 * Spawns copies of the rock prefab at a random x within the spawner's width and scales each copy's
 * gravity. A flag cleared on spawn and set again by a cooldown coroutine limits the spawn rate.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// The interval is the inverse of the rate: 4 spawns per second gives 0.25 seconds between rocks.
/// </summary>
public class RockSpawner : MonoBehaviour { public GameObject rock; public float spawnerWidth; public int spawnsPerSecond; private float spawnIntervall; private bool canSpawnNextRock; public float gravityMultiplier = 1.0f; void Awake() { spawnIntervall=1.0f/spawnsPerSecond; canSpawnNextRock=true; } void Update() { if(canSpawnNextRock) { canSpawnNextRock=false; GameObject newRock=(GameObject)Instantiate(rock,new Vector3(transform.position.x-0.5f*spawnerWidth+Random.value*spawnerWidth,transform.position.y,transform.position.z),Quaternion.identity);  newRock.rigidbody2D.gravityScale*=gravityMultiplier; StartCoroutine(Cooldown()); } } IEnumerator Cooldown() {    yield return new WaitForSeconds(spawnIntervall);   canSpawnNextRock=true; } public void OnDrawGizmos() { Gizmos.color=myGUI.ColorFromRGBA(255,0,0,0.5f); Gizmos.DrawCube(transform.position,new Vector3(spawnerWidth,2,0)); } }
