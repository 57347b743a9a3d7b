/*
 * Shows remaining air as a row of bubbles that drops in when air is first reported and flies up on
 * Hide. Awake publishes the instance through the static gauge field and builds one bubble for each
 * fifth of the air range. SetAirLevel reveals the gauge and passes the air fraction to every
 * bubble. Both coroutines check hidden each frame, so starting one ends the other's loop, and both
 * scale their speed by LevelSpooler.PauseRatio.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AirGauge : MonoBehaviour {

	public static AirGauge gauge;

	public AirGaugeBubble bubblePrefab;

	private List<AirGaugeBubble> bubbles = new List<AirGaugeBubble>();

	private bool hidden = true;
	private int numBubbles = 5;

	private Vector3 hidePosition = new Vector3(0, 5.5f, -2);
	private Vector3 showPosition = new Vector3(0, 4.35f, -2);

	private float bubbleOverlap = 0.05f;

	void Awake(){
		gauge = this;

		float startX = 2;
		for (int i = 0; i < numBubbles; ++i){
			AirGaugeBubble bubble = Instantiate(bubblePrefab) as AirGaugeBubble;
			bubble.transform.parent = this.transform;
			// With startX 2 and five bubbles, they sit at local x 0 through 4.
			bubble.transform.localPosition = new Vector3(startX - (numBubbles-1f)/2f + i, 0, 0);
			bubble.bounceOffset = i*0.2f;

			// Bands overlap by 0.05: bubble 0 covers 0–0.25, bubble 2 covers 0.35–0.65 and bubble
			// 4 covers 0.75–1.
			bubble.minAir = Mathf.Max(0, (float)i / numBubbles - bubbleOverlap);
			bubble.maxAir = Mathf.Min(1, (float)(i + 1) / numBubbles + bubbleOverlap);
			bubbles.Add(bubble);
		}

		transform.position = hidePosition;
	}

	
	public void Hide(){
		StartCoroutine(FlyOut());
	}

	IEnumerator FlyOut(){
		if (hidden) yield break;
		hidden = true;
		float t = 0;
		float hideSpeed = 5f;
		Vector3 curPosition = transform.position;
		float timer = (hidePosition.y - curPosition.y) / hideSpeed;
		while (hidden && t < 1){
			t += LevelSpooler.PauseRatio * Time.deltaTime / timer;
			transform.position = Vector3.Lerp(curPosition, hidePosition, t);
			yield return 0;
		}

	}

	public void Reveal(){
		StartCoroutine(BounceIn());
	}

	IEnumerator BounceIn(){
		if (!hidden) yield break;
		hidden = false;
		int numBounce = 2;
		float bouncePercent = 0.35f;
		float bounceSpeed = 3f;

		Vector3 curPosition = transform.position;
		float bounceHeight = curPosition.y - showPosition.y;

		//Drop from high up
		float t = 0;
		float timer = bounceHeight / bounceSpeed;
		while (!hidden && t < 1) {
			t += LevelSpooler.PauseRatio * Time.deltaTime / timer;
			// Easing by 1 - t² speeds up the fall as it nears showPosition.
			transform.position = Vector3.Lerp(showPosition, curPosition, 1 - t*t);
			yield return 0;
		}

		for (int i = 0; i < numBounce; ++i){
			// Rebounds reach 0.35 and then 0.1225 of the drop height.
			Vector3 bounceTarget = showPosition + Vector3.up*(bounceHeight * Mathf.Pow(bouncePercent, (i+1)));

			timer = 2f * (bounceTarget.y - showPosition.y)/ bounceSpeed;
			t = 0;
			//Bounce back out
			while (!hidden && t < 1) {
				t += LevelSpooler.PauseRatio * Time.deltaTime / timer;

				transform.position = Vector3.Lerp(showPosition, bounceTarget , 4*t - 4*t*t);
				yield return 0;
			}
		}
	}

	public void SetAirLevel(float curLevel, float maxLevel){
		if (hidden) Reveal();
		for (int i = 0; i < bubbles.Count; ++i){
			bubbles[i].SetAirLevel(curLevel/maxLevel);
		}
	}
}
