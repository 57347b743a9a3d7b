/*
 * Starts the wheel at a random angle, then spins it 360 degrees per second about Z, scaled by
 * pause.
 */
using UnityEngine;

public class WheelSpinner : MonoBehaviour {

	private float speed = 360f; 

	void Start () {
		transform.localRotation = Quaternion.Euler(0, 0, Random.Range(0f, 360f));
	}
	
	void Update () {
		transform.localRotation *= Quaternion.Euler(0, 0, speed * LevelSpooler.PauseRatio * Time.deltaTime);
	}
}
