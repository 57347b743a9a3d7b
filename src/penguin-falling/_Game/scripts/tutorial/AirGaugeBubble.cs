/*
 * Drives one air-gauge bubble. It bobs in a repeating arc, and it shrinks and hides as the overall
 * air fraction falls through its own minAir–maxAir band.
 */
using UnityEngine;

public class AirGaugeBubble : MonoBehaviour {
	
	public float bounceOffset = 0f;
	private Vector3 basePosition;

	public float minAir;
	public float maxAir = 1f;

	private Vector3 baseScale;
	private Color baseColor = new Color(0.25f, 0.25f, 0.75f, 0.5f);
	private Color warningColor = new Color(1f, 0, 0, 0.5f);

	float wiggleSpeed = 1f;
	Vector3 wiggleOffset = new Vector3(0, 0.15f, 0);

	void Start () {
		basePosition = transform.localPosition;
		baseScale = transform.localScale;
		renderer.material.SetColor("_TintColor", baseColor);
	}
	
	void Update () {
		bounceOffset =  Mathf.Repeat(bounceOffset + wiggleSpeed*LevelSpooler.PauseRatio*Time.deltaTime, 1);
		// 4(b - b²) is 0 at both ends and peaks at 0.15 units when b = 0.5.
		transform.localPosition = basePosition + wiggleOffset*4*(bounceOffset - bounceOffset*bounceOffset);
	}

	public void SetAirLevel(float air){
		// For example, with a band of 0.15–0.45 and air at 0.3, this gives 0.5; Lerp clamps values
		// past 1 to full size.
		float airLeft = (air - minAir)/(maxAir - minAir);

		renderer.enabled = airLeft > 0;
		float baseRadius = 0.001f;
		transform.localScale = Vector3.Lerp(baseRadius*baseScale, baseScale, airLeft);

		// The tint follows overall air rather than this band, so it shifts to red as total air
		// approaches zero.
		renderer.material.SetColor("_TintColor", Color.Lerp(warningColor, baseColor, air));

	}
}
