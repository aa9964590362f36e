using UnityEngine;

public class PointDetectScript : MonoBehaviour {

	private GameObject gc;
	private GameControllerScript gcs;

	// Use this for initialization
	void Start () {
		gc = GameObject.Find("GameController");
		gcs = gc.GetComponent<GameControllerScript>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Scores when the player leaves this trigger. Only a CircleCollider2D counts, so the player's
	/// other collider types add no points.
	/// </summary>
	void OnTriggerExit2D(Collider2D hit){

		if(hit.transform.tag == "Player" && hit is CircleCollider2D)
		{
			gcs.AddScore();
		}
		
	}

}
