/*
 * Moves and animates the runner. Update samples a ground circle at the GroundCheck child each
 * frame and passes it to the animator. Move, called each physics step, sets horizontal speed from
 * maxSpeed, starts jumps when grounded and drives the Roll parameter. Die freezes the animation in
 * a dead pose, flashes the screen white and blocks further moves until Restart. SwitchLevel queues
 * a level, and Move swaps in that level's controller once the animator is in Idle.
 */
using UnityEngine;
using System.Collections;

public class PlatformerCharacter2D : MonoBehaviour
{
	private SoundManagerScript sms;
	private float maxSpeed; 
	[SerializeField] private LayerMask whatIsGround; 
	private Transform groundCheck;   
	private float groundedRadius = .2f; 
	private bool grounded;            
	private Transform ceilingCheck;   
	
	private Animator anim;
	/// <summary>
	/// Holds a roll requested in the air or during a roll, so it starts on the ground once the
	/// current roll ends.
	/// </summary>
	private bool cachedRoll; 
	private bool died;
	/// <summary>
	/// 0 means nothing is queued; otherwise it is the level whose controller Move installs at the
	/// next Idle state.
	/// </summary>
	private int upgradePending;
	
	public RuntimeAnimatorController noob;
	public RuntimeAnimatorController apprentice;
	public RuntimeAnimatorController knight;
	public RuntimeAnimatorController master;
	public RuntimeAnimatorController grandmaster;
	public RuntimeAnimatorController god;
	
	public RuntimeAnimatorController blue;
	public RuntimeAnimatorController yellow;
	public RuntimeAnimatorController purple;
	public RuntimeAnimatorController brown;
	public RuntimeAnimatorController gray;
	
	public GameObject whiteflashGM;
	
	private float ceilingRadius = .01f; // Radius of the overlap circle to determine if the player can stand up
	
	
	private void Awake()
	{
		// Setting up references.
		groundCheck = transform.Find("GroundCheck");
		ceilingCheck = transform.Find("CeilingCheck");
		anim = GetComponent<Animator>();
		sms = GameObject.Find("SoundManager").GetComponent<SoundManagerScript>();
		died = false;
	}
	
	public void Restart()
	{
		died = false;
	}
	
	IEnumerator Flash(float time, float intervalTime) {
		GUITexture whiteflash = whiteflashGM.GetComponent<GUITexture>();
		whiteflash.enabled = true;
		yield return new WaitForSeconds(time);
		whiteflash.enabled = false;
	}
	
	public void SetMaxSpeed(float speed)
	{
		maxSpeed = speed;
	}
	
	private void Update()
	{
		grounded = Physics2D.OverlapCircle(groundCheck.position, groundedRadius, whatIsGround);
		anim.SetBool("Ground", grounded);
	}
	
	public void Die()
	{
		// Move runs before died is set, so this last zero-input call stops horizontal motion.
		Move(0,false, false, false);
		anim.SetBool("Roll", false);
		anim.SetFloat("vSpeed",0);
		anim.SetBool("Ground", true);
		anim.SetFloat("Speed",0);
		anim.SetBool("Dead",true);
		StartCoroutine(Flash(0.05f,0.05f));
		died = true;
	}
	
	public void Move(float move, bool crouch, bool jump, bool roll)
	{
		if (died) return;
		
		AnimatorStateInfo stateInfo = anim.GetCurrentAnimatorStateInfo(0);
		anim.SetBool("Roll", roll);
		if (roll && !stateInfo.IsName("Roll")) {
			sms.PlayRollSound();
		}
		
		// For example, a downward swipe mid-jump sets the cache; after landing, with no roll
		// playing, Roll is turned on and the cache is cleared.
		if ((roll && !grounded) || (roll && stateInfo.IsName("Roll"))) cachedRoll = true;
		else if ((cachedRoll) && grounded && (!stateInfo.IsName("Roll"))) {
			anim.SetBool("Roll", true);
			cachedRoll = false;
		}
		
		if (upgradePending != 0) {
			// The new controller goes in only while the current state is Idle; until then the
			// level stays queued.
			if (anim.GetCurrentAnimatorStateInfo(0).IsName("Idle")) {
				UpgradeLevel(upgradePending);
				upgradePending = 0;
			}
		}
		
		// The Speed animator parameter is set to the absolute value of the horizontal input.
		//if its grounded
		
		grounded = Physics2D.OverlapCircle(groundCheck.position, groundedRadius, whatIsGround);
		if (grounded)
		{
			anim.SetFloat("Speed", Mathf.Abs(move));
			GetComponent<Rigidbody2D>().velocity = new Vector2(move * maxSpeed, GetComponent<Rigidbody2D>().velocity.y);
		}
		
		if (!grounded){
			// Air speed is 0.4 lower, so 9.8 becomes 9.4 at level 1.
			GetComponent<Rigidbody2D>().velocity = new Vector2(move * (maxSpeed - 0.4f), GetComponent<Rigidbody2D>().velocity.y);
		}
		
		// If the player should jump...
		if (grounded && jump)
		{
			// Add a vertical force to the player.
			anim.SetBool("Ground", false);
			sms.PlayJumpSound();
			// The jump sets vertical velocity straight to 15; no force is added.
			GetComponent<Rigidbody2D>().velocity = new Vector2(move * maxSpeed - 0.4f, 15f);
		}
		
	}
	
	/// <summary>
	/// Maps levels 1 to 11 onto controllers; any other value leaves the current controller in
	/// place.
	/// </summary>
	private void UpgradeLevel(int level)
	{
		switch(level) {
			case 1:
				anim.runtimeAnimatorController = noob;
				break;
			case 2:
				anim.runtimeAnimatorController = apprentice;
				break;
			case 3:
				anim.runtimeAnimatorController = knight;
				break;
			case 4:
				anim.runtimeAnimatorController = yellow;
				break;
			case 5:
				anim.runtimeAnimatorController = purple;
				break;
			case 6:
				anim.runtimeAnimatorController = brown;
				break;
			case 7:
				anim.runtimeAnimatorController = blue;
				break;
			case 8:
				anim.runtimeAnimatorController = master;
				break;
			case 9:
				anim.runtimeAnimatorController = grandmaster;
				break;
			case 10:
				anim.runtimeAnimatorController = gray;
				break;
			case 11:
				anim.runtimeAnimatorController = god;
				break;
		}
	}
	
	/// <summary>
	/// Only records the level; nothing changes until Move sees the Idle state.
	/// </summary>
	public void SwitchLevel(int level)
	{
		upgradePending = level;
	}
	
}
