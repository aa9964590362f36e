/*
 * Reports contact by any collider tagged Player to the GameControllerScript on the object tagged
 * GC, looked up once in Awake.
 */
using UnityEngine;

public class ObstacleScript : MonoBehaviour {

	private GameControllerScript gc;

	// Use this for initialization
	void Awake () {
		gc = GameObject.FindWithTag("GC").GetComponent<GameControllerScript>();
	}
	
	void OnCollisionEnter2D(Collision2D other) 
	{
		if(other.collider.tag=="Player")
		{
			gc.Collide();
		}
		
	}

}
