/*
 * Follows the player each frame, 2 units ahead on x; restarting snaps the camera to the origin.
 */
using UnityEngine;

public class CameraRunnerScript : MonoBehaviour
{
	public Transform player;

	private void Update ()
	{
		transform.position = new Vector3(player.position.x+2, 0.0f, -10);
	}
	
	public void RestartCamera()
	{
		print("restart camera");
		transform.position = new Vector3(0.0f, 0.0f, 0);
	}


}
