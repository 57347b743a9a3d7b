/*
 * Bobs the wagon in small parabolic hops while floating, replaying its spray on each hop; Jump,
 * Land, Dive and Die switch its state and start or stop the spray.
 */
using UnityEngine;

public class Wagon : MonoBehaviour {

	public WagonState wagonState;
	public ParticleSystem[] sprayComponents;

	private float bobFreq = 1f;
	private float bobProgress = 0f;
	private Vector3 bounceVector = new Vector3(-0.05f, 0.2f, 0f);

	void Update () {

		if (wagonState == WagonState.Floating) {
			
			bobProgress += bobFreq * LevelSpooler.PauseRatio * Time.deltaTime;

			if (bobProgress > 1f ) {
				
				for (int i = 0; i < sprayComponents.Length; i++) {
					sprayComponents[i].Play();
				}
				
				// Subtracting keeps leftover time, so the bob stays at one hop per second with
				// uneven frame lengths.
				bobProgress -= 1;
			}
			
			// Zero at both ends and 1 at bobProgress 0.5; 0.25 gives 0.75 of bounceVector.
			float lerpVal = 4 * bobProgress - 4 * bobProgress * bobProgress;

			transform.localPosition = bounceVector * lerpVal;

		} else if (wagonState == WagonState.Diving) {

		}
	}

	public void Jump() {
		wagonState = WagonState.Flying;
		for (int i = 0; i < sprayComponents.Length; i++) {
			sprayComponents[i].Stop();
		}
	}

	public void Land() {
		wagonState = WagonState.Floating;
		for (int i = 0; i < sprayComponents.Length; i++) {
			sprayComponents[i].Play();
		}
	}

	public void Dive() {
		wagonState = WagonState.Diving;
		for (int i = 0; i < sprayComponents.Length; i++) {
			sprayComponents[i].Stop();
		}
	}

	public void Die() {
		wagonState = WagonState.Dead;
		for (int i = 0; i < sprayComponents.Length; i++) {
			sprayComponents[i].Stop();
		}
	}

}
