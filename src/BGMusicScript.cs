using UnityEngine;

public class BGMusicScript : MonoBehaviour {

	private bool muted;
	private AudioSource source;
	
	// Use this for initialization
	void Start () {
		source = GetComponent<AudioSource>();
	}
	
	public void Mute(){
		muted = true;
		source.mute = true;
	}
	
	public bool IsMuted(){
		return muted;
	}
	
	public void Unmute(){
		muted = false;
		source.mute = false;
	}
	
	/// <summary>
	/// While muted, play and stop are skipped, so music that was stopped stays stopped after an
	/// unmute until the next Play.
	/// </summary>
	public void PlayBackgroundMusic(){
		if (muted) return;
		
		source.Play();
		
	}
	
	public void StopBackgroundMusic(){
		if (muted) return;	// not necessary, but to be safe
		source.Stop();
	}
	
	/// <summary>
	/// Each level up raises the pitch; each restart puts it back to 1.
	/// </summary>
	public void SetBGMusicPitch(float pitch)
	{
		source.pitch = pitch;
	}
}
