/*
 * Plays one-shot sound effects through the AudioSource on the same object and holds a mute switch.
 * Mute and Unmute set both the muted flag and the source's own mute, and every Play method returns
 * early while muted, so no clip is started at all.
 */
using UnityEngine;

public class SoundManagerScript : MonoBehaviour {

	/* Declare sounds start */
	private AudioSource source;
	public AudioClip collisionSound;
	public AudioClip pointSound;
	public AudioClip levelUpSound;
	public AudioClip gameOverSound;
	public AudioClip newBestSound;
	public AudioClip jumpSound;
	public AudioClip rollSound;
	private bool muted;
	/* Declare sounds end */

	// Use this for initialization
	void Start () {
		// Fetched in Start, so Mute, Unmute and the Play methods need Start to have run first.
		source = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Mute()
	{
		muted = true;
		source.mute = true;
	}

	public bool IsMuted()
	{
		return muted;
	}

	public void Unmute()
	{
		muted = false;
		source.mute = false;
	}

	public void PlayCollision()
	{
		if(muted) return;
		source.PlayOneShot(collisionSound,1.0f);
	}

	public void PlayPointSound()
	{
		if(muted) return;
		source.PlayOneShot (pointSound, 1.0f);
	}

	public void PlayJumpSound()
	{
		if(muted) return;
		source.PlayOneShot (jumpSound);
	}

	public void PlayRollSound()
	{
		if(muted) return;
		source.PlayOneShot (rollSound);
	}

	public void PlayLevelUpSound()
	{
		if(muted) return;
		source.PlayOneShot (levelUpSound);
	}

	public void PlayGameOverSound()
	{
		if(muted) return;
		source.PlayOneShot (gameOverSound);
	}

	public void PlayNewBestSound()
	{
		if(muted) return;
		source.PlayOneShot (newBestSound);
	}

}
