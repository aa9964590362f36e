/*
 * Turns touch swipes into jump and roll requests and drives the character forward each physics
 * step. Update reads the first touch: a new touch arms a swipe, and moving farther than
 * minSwipeDistY from the start sets jump when upward or roll when downward. Either one disarms the
 * swipe until the next touch begins. FixedUpdate passes the flags to Move with full rightward
 * input and then clears them, so each request is used in one physics step.
 */
using UnityEngine;

[RequireComponent(typeof (PlatformerCharacter2D))]
public class Platformer2DUserControl : MonoBehaviour
{
	
	private PlatformerCharacter2D character;
	private bool jump;
	private bool roll;
	
	public float minSwipeDistY;
	public float minSwipeDistX;
	private Vector2 startPos;
	private bool died;
	private bool started;
	private bool readyForSwipe;
	

	private void OnCollisionEnter2D (Collision2D other)
	{
		if (other.collider.tag == "Pipe") {
			character.Die();
			// After hitting a pipe, FixedUpdate stops calling Move until Restart clears this.
			died = true;
			return;
		}
	}
	
	private void Awake()
	{
		character = GetComponent<PlatformerCharacter2D>();
		started = false;
	}
	
	public void Restart()
	{
		died = false;
		character.Restart();
	}
	
	public void startListening(){
		started = true;
	}
	
	public void stopListening(){
		started = false;
	}

	private void Update()
	{
		if (started) {
			if (Input.touchCount > 0) {
				Touch touch = Input.touches[0];			

				switch(touch.phase){
				case TouchPhase.Began:
					startPos = touch.position;
					readyForSwipe = true;
					break;
					
				case TouchPhase.Moved:
					// player has swiped up/down
					if (readyForSwipe) {
						Vector3 swipe = new Vector3(touch.position.x, touch.position.y, 0) - new Vector3(startPos.x, startPos.y, 0);
						float distance = swipe.magnitude;
						if (distance > minSwipeDistY) {
							float sign = Mathf.Sign(touch.position.y-startPos.y);
							if (sign > 0) {
								jump = true;
								startPos = touch.position;
								readyForSwipe = false;
							} else if (sign < 0) {
								roll = true;
								startPos = touch.position;
								readyForSwipe = false;
							}
						}
					}
					break;
				}
			}
		}
	}
	
	private void FixedUpdate()
	{
		if (!died) {
			character.Move(1f, false, jump, roll);
		}
		jump = false;
		roll = false;
	}
}
