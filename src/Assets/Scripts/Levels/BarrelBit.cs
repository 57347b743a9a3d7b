/*
 * Bobs the piece up and down around its starting height and rocks it about the z axis. Each piece
 * gets its own random speed and phase. The bob is scaled by the pause ratio, but the rock follows
 * Time.time, so rocking continues while the game is paused.
 */
using UnityEngine;

public class BarrelBit : MonoBehaviour
{

	float baseHeight;
	float curDrift;
	float heightDrift = 0.1f;
	float driftSpeed = 0.2f;
	float angRange = 20;
	float wobbleOffset; 
	float wobbleSpeed;

	Quaternion baseRot;
	// Use this for initialization
	protected void Start ()
	{
		baseHeight = transform.position.y;
		driftSpeed = Random.Range(0.15f,0.25f);

		baseRot = transform.localRotation;
		wobbleSpeed = Random.Range(5f,15f);
		wobbleOffset = Random.value;


		curDrift = Random.value;
	}
	
	// Update is called once per frame
	protected void Update ()
	{

		curDrift += driftSpeed * LevelSpooler.PauseRatio * Time.deltaTime;
		// PingPong over 0.2, minus 0.1, keeps y within ±0.1 of baseHeight.
		transform.position = new Vector3(transform.position.x, baseHeight  + Mathf.PingPong(curDrift,heightDrift*2) - heightDrift ,transform.position.z);
	
		// The tilt stays within ±10 degrees of the starting rotation.
		transform.localRotation = baseRot * Quaternion.Euler(0,0,Mathf.PingPong((Time.time + wobbleOffset)*wobbleSpeed,angRange) - angRange/2);
	}
}
