/*
 * Gives a button a brief pressed look. On a left click it raycasts at the cursor's world point,
 * and if the hit object has this object's tag, it moves down and dims, then restores after 0.1 s.
 */
using UnityEngine;
using System.Collections;

public class ButtonScript : MonoBehaviour {
	
	IEnumerator ShiftDown(float time) {
		this.transform.localPosition += Vector3.down * 0.05f;
		this.transform.GetComponent<Renderer>().material.color = new Color(1,1,1,0.8f);
		yield return new WaitForSeconds(time);
		// The up move undoes the down move exactly, so repeated presses leave no drift.
		this.transform.localPosition += Vector3.up * 0.05f;
		this.transform.GetComponent<Renderer>().material.color = new Color(1,1,1,1f);
	}
	
	// Update is called once per frame
	void Update () {
	if (Input.GetMouseButtonDown(0)) {
				GameObject otherObject = GetClickedGameObject();
	
				if (otherObject != null && otherObject.transform.tag == this.transform.tag) {
					StartCoroutine(ShiftDown(0.1f));
				}
			}
	
	}
	
	private GameObject GetClickedGameObject()
    {
	  // With a zero direction, the ray only finds colliders at the point itself.
	  RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint(Input.mousePosition),Vector2.zero);
	  if(hit.collider != null)
	  {
	    return hit.collider.gameObject;
	  }
	  return null;
    }
}
