/*
 * Rocks an object about the z axis and bobs it up and down around its starting position, using
 * sine waves of Time.time. A random phase for each instance, plus optional ±20% random speeds and
 * angle, keeps copies out of step.
 */
using UnityEngine;

public class Wobble : MonoBehaviour {

	public bool randSpeed = false;
	public bool randAng = false;

	public float angleRange = 1f;
	public float speed = 1f;
	public float baseAngle = 180;

	private Vector3 basePosition;
	public float vertRange = 0.25f;
	public float vertSpeed = 0.15f;
	private float randomOffset;
	public bool upDownWobble = true;

	void Awake(){
		randomOffset = Random.value;
		if (randSpeed){
			speed = Random.Range(speed*0.8f, speed*1.2f);
			vertSpeed = Random.Range(vertSpeed*0.8f, vertSpeed*1.2f);
		}
		if (randAng){
			angleRange = Random.Range(angleRange*0.8f, angleRange*1.2f);
		}
		basePosition = transform.position;
	}

	void Update () {
		transform.rotation = Quaternion.Euler (0, 180, baseAngle + angleRange*Mathf.Sin(Mathf.PI*randomOffset + Time.time*speed));
		transform.position = basePosition + Vector3.up*vertRange*Mathf.Sin(Mathf.PI*randomOffset + Time.time*vertSpeed);
	}
}
