/*
 * Plays an explosion effect and, a quarter second later, kills each object tagged "Enemy" that was
 * on layer 11 when it went off. Setting boom true runs it once, on the next frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CircleExplosion : MonoBehaviour   {
	public GameObject Explosion;
	public bool boom;
	// Use this for initialization
	void Start () {
		Explosion.SetActive(false);
		boom = false;
	}
	
	// Update is called once per frame
	void Update () {
	if (boom){
		Boom ();
		
 		}
	}

	IEnumerator DestroyAll(GameObject[] destroyables){
		yield return new WaitForSeconds (0.25f);
		foreach (GameObject enemy in destroyables) {
		// The check skips enemies that were destroyed during the delay.
		if (enemy)
		enemy.GetComponent<EnemyController>().KillEnemy();	
		}
}

	public void Boom(){
		Explosion.SetActive (false);
		// Turning the effect off first makes it start over even if an earlier blast left it
		// active.
		Explosion.SetActive (true);
		boom = false;

		GameObject[] enemies = GameObject.FindGameObjectsWithTag ("Enemy");
		int affected = 0;
		foreach (GameObject enemy in enemies) {
			if (enemy.layer == 11) {
				affected += 1;
			}
		}
		// This is the second of two passes: the first counts matches, and this array gets exactly
		// that size. For example, 5 enemies with 2 on layer 11 give a 2-slot array.
		GameObject[] destroyables = new GameObject[affected];
		int cur = 0;
		for (int i=0; i < enemies.Length; i++) {
			if (enemies[i].layer == 11){
				destroyables[cur]=enemies[i];
				cur += 1;
			}
		}
		StartCoroutine(DestroyAll(destroyables));

	}
}
