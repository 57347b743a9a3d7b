/*
 * Keeps a replay button hidden until ShowUp runs or X is pressed. It then grows in, launches a
 * penguin in a spinning jump and wiggles for as long as it stays active. Clicking loads the
 * Gameplay scene only after ready is set.
 */
using UnityEngine;
using System.Collections;

public class ReplayButton : LobbyButton {

	public Transform penguin;

	private bool ready = false;
	

	void Awake () {
		penguin.renderer.enabled = false;
		renderer.enabled = false;
	}

	public void Update(){
		if (Input.GetKeyDown(KeyCode.X)){
			ShowUp();
		}
	}

	public void ShowUp(){
		// renderer.enabled works as the guard, because Appear turns it on at once.
		if (!renderer.enabled)
			StartCoroutine(Appear());
	}

	public override void Act(){
		if (ready)
			Application.LoadLevel("Gameplay");
	}

	IEnumerator Appear(){
		transform.localScale = new Vector3(0, 1.25f, 1.25f);
		renderer.enabled = true;
		float t = 0;
		float timer = 0.4f;

		//Ease in from 0 scale
		while (t < 1){
			t += Time.deltaTime / timer;
			// Width is sqrt(t)·cos(2πt)·1.25, which dips negative (about -0.88 at t = 0.5) and
			// ends at 1.25 at t = 1.
			transform.localScale = new Vector3(Mathf.Sqrt(t)*Mathf.Cos(t*2*Mathf.PI)*1.25f, 1.25f, 1.25f);
			yield return 0;
		}

		//Penguin jumps up and back down
		penguin.renderer.enabled = true;

		t = 0;
		timer = 0.7f;
		float jumpHeight = 3.5f;
		// Set before the jump, so the button can be clicked while the penguin is in the air.
		ready = true;
		while (t < 0.5f){
			t += Time.deltaTime / timer;
			float ratio = 4*t - 4*t*t;
			penguin.position = transform.position + new Vector3(0, jumpHeight*ratio, 0.1f);
			penguin.localRotation = Quaternion.Euler(180, -180, t * 360f);
			penguin.localScale = Vector3.Lerp(0.3f*Vector3.one, 1.5f*Vector3.one, t/2f);
			yield return 0;
		}
		
		while (t < 2){
			t += Time.deltaTime / timer;
			// This continues the first arc: at t = 0.5 it gives 8 - 4 - 3 = 1, matching the peak,
			// and at t = 2 it gives 14 - 12.25 - 3 = -1.25.
			float ratio = 4*(t+1.5f) - (t+1.5f)*(t+1.5f) - 3;
			penguin.position = transform.position + new Vector3(0, jumpHeight*ratio, -0.1f);
			penguin.localRotation = Quaternion.Euler(180, -180, t * 360f);
			penguin.localScale = Vector3.Lerp(0.3f*Vector3.one, 1.5f*Vector3.one, t/2f);
			yield return 0;
		}
		penguin.renderer.enabled = false;
		t = 0;

		//Wiggle
		while (true){
			t += Time.deltaTime;
			// Pulses the uniform scale 0.05 either side of 1.25.
			transform.localScale = (1.25f + 0.05f*Mathf.Sin(4*t))*Vector3.one;
			yield return 0;
		}
		
	}

}
