/*
 * A trigger that ends the run when the player enters it and recycles ground and pipe pieces. Each
 * piece goes back to the spawner's pool and is parked offscreen, and each recycled ground piece
 * makes the spawner produce another.
 */
using UnityEngine;
using System;

public class DestroyerScript : MonoBehaviour {

	GameControllerScript gc;
	public GameObject GroundSpawnObj;
	GroundSpawn gs;
	private Vector3 offscreenpos = new Vector3(-100.0f, -100.0f, -100.0f);

	void OnTriggerEnter2D(Collider2D other) {
		string t = other.gameObject.tag;
		if (t == "Player") {
			PlatformerCharacter2D pc2d = other.gameObject.GetComponent<PlatformerCharacter2D>();
			pc2d.Die();
			// A kinematic body ignores gravity and forces, so the dead player stays put;
			// RestartGame turns this off again.
			pc2d.transform.GetComponent<Rigidbody2D>().isKinematic = true;
			
			gc.GameOver();
			return;
		}
		if (t == "holeground" || t == "flatground" || t == "Pipe") {
			gs.InsertToPool(other.gameObject);
			other.gameObject.transform.position = offscreenpos;
			if (t == "holeground" || t == "flatground") gs.Spawn();
		}
	}
	
	void Start ()
	{
		gc = GameObject.FindWithTag("GC").GetComponent<GameControllerScript>();
		gs = GroundSpawnObj.GetComponent<GroundSpawn>();
	}
}
