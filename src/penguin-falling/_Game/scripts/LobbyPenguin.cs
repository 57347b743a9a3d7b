/*
 * Makes a lobby penguin occasionally sneak in from the left edge, creep along it, glance around
 * and retreat. Update rolls a small chance each frame to start Peek, and the peeking flag blocks a
 * second run until the whole animation coroutine has finished. Each stage is a time-based lerp
 * that advances with Time.deltaTime and yields once per frame.
 */
using UnityEngine;
using System.Collections;

public class LobbyPenguin : MonoBehaviour {

	private Vector3 baseScale;
	private bool peeking = false;

	// Use this for initialization
	void Start () {
		baseScale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		// At 0.0005 per frame and 60 frames per second, a peek starts on average about once every
		// 33 seconds.
		if (!peeking && Random.value < 0.0005f){
			StartCoroutine(Peek());
		}
	}

	IEnumerator Peek(){
		if (peeking) yield break;
		// Resets the scale so a mirror flip left by the previous run does not carry over.
		transform.localScale = baseScale;
		peeking = true;
		float rand = Random.value;
		if (rand < 1) {
		   yield return StartCoroutine(PeekLeftSide());
		}
		peeking = false;
	}

	IEnumerator PeekLeftSide(){
		float yDir = 1;
		// Starts off-screen at x = -9 in a low band; half the time it starts in a high band
		// instead, walks downward and is mirrored.
		transform.position = new Vector3(-9, Random.Range(0, 1.25f), 0.5f);
		if (Random.value < 0.5f){
			yDir = -1;
			transform.position = new Vector3(-9, Random.Range(3.25f, 4.25f), 0.5f);
			transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
		}
		transform.rotation = Quaternion.Euler(0, 180, 270);

		float t = 0;
		float timer = 6f;
		float incursion = 1.35f;
		Vector3 start = transform.position;
		// Slides 1.35 units to the right over 6 seconds.
		Vector3 end = transform.position + (Vector3.right)*incursion;
		while (t < 1){
			t += Time.deltaTime / timer;
			transform.position = Vector3.Lerp(start, end, t);
			yield return 0;
		}

		yield return new WaitForSeconds(1f);

		// The integer Random.Range excludes its upper bound, so this gives 6 to 10 steps.
		int numSteps = Random.Range(6, 11);
		float stepSizeY = 0.25f;
		float stepSizeX = 0.1f;
		float stepTime = 0.5f;
		for (int i = 0; i < numSteps; ++i){
			float startY = transform.position.y;
			float endY = transform.position.y + stepSizeY*yDir;
			float baseX = transform.position.x;
			float stepX = transform.position.x + stepSizeX;
			t = 0;
			while (t < 1){
				t += Time.deltaTime/stepTime;

				// The x term 4t - 4t² is 0 at t = 0, peaks at 1 at t = 0.5 and returns to 0, so
				// each step hops 0.1 sideways and back while y moves 0.25; Mathf.Lerp clamps any
				// overshoot past t = 1.
				transform.position = new Vector3(Mathf.Lerp(baseX, stepX, 4*t - 4*t*t), Mathf.Lerp(startY, endY, t), transform.position.z);
				yield return 0;
			}
		}


		int glances = 4;
		// Four flips is an even count, so the penguin faces the same way afterwards.
		for (int i = 0; i < glances; ++i){
			yield return new WaitForSeconds(0.5f);
			transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
			yield return 0;
		}

		yield return new WaitForSeconds(0.75f);

		t = 0f;
		timer = 1.5f;
		start = transform.position;
		end = new Vector3(-9f, transform.position.y, transform.position.z);
		while (t < 1){
			t += Time.deltaTime / timer;
			transform.position = Vector3.Lerp(start, end, t);
			yield return 0;
		}

		// About a 15% chance of a second peek out to x = -8.25 and back.
		if (Random.value > 0.85f){
			yield return new WaitForSeconds(1f);
			start = transform.position;
			end = new Vector3(-8.25f, transform.position.y, transform.position.z);
			t = 0f;
			timer = 2f;
			while (t < 1){
				t += Time.deltaTime / timer;
				transform.position = Vector3.Lerp(start, end, t);
				yield return 0;
			}

			yield return new WaitForSeconds(1f);
			start = transform.position;
			end = new Vector3(-9f, transform.position.y, transform.position.z);
			t = 0f;
			timer = 2f;
			while (t < 1){
				t += Time.deltaTime / timer;
				transform.position = Vector3.Lerp(start, end, t);
				yield return 0;
			}	

		}

		yield break;

	}

	/// <summary>
	/// Counts up deltaTime / seconds until it reaches 1.
	/// </summary>
	IEnumerator Wait(float seconds){
		float t = 0;
		float timer = seconds;
		while (t < 1){
			t += Time.deltaTime / timer;
			yield return 0;
		}
	}
}
