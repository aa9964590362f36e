/*
 * Scrolls this renderer's texture sideways by moving its offset by speed each frame and wrapping
 * past 1 back to 0. Stop halts it, Restart resumes it, and SetMaterial swaps in another material
 * from the list.
 */
using UnityEngine;

public class BGScrollerScript : MonoBehaviour {
	
	public float speed;
	private float pos;
	private bool started;
	public Material[] materials;
	private Material m;
	
	void Start () {
		started = true;
		m = GetComponent<Renderer>().material;
	}
	
	public void SetMaterial(int i) {
		GetComponent<Renderer>().material = materials[i];
		// m is fetched again because Update writes the offset through it.
		m = GetComponent<Renderer>().material;
	}
	
	void Update () {
		if (started) {
			pos += speed;
			if (pos > 1) {
				pos = 0;
			}
			m.mainTextureOffset = new Vector3(pos,transform.position.y,0);
		}
	}
	
	public void Restart(){
		Start();
	}
	
	public void Stop(){
		started = false;
	}
}
