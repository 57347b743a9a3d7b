/*
 * Stretches this object between two anchors after movement each frame, centred and scaled to half
 * their gap; destroys itself once either anchor is gone.
 */
using UnityEngine;

public class Rope : MonoBehaviour {

	public Transform anchorL;
	public Transform anchorR;

	void LateUpdate () {
		if (!anchorL || !anchorR) {
			Destroy(gameObject);
			return;
		}
		
		transform.position = 0.5f * (anchorL.position + anchorR.position);

		transform.localScale = 0.5f * Vector3.Distance(anchorL.position, anchorR.position) * new Vector3(1f, 0.1f, 1f);
		transform.LookAt(anchorR, Vector3.forward);
	}

}
