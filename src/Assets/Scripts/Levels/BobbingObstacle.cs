/*
 * While active, the obstacle scrolls left at the level speed times parallax and bobs ±heightDrift
 * around the height it had at unpack. It packs itself up once it passes the left edge.
 */
using UnityEngine;

public class BobbingObstacle : Obstacle
{
	float baseHeight;
	float curDrift;
	public float heightDrift = 0.1f;
	public float driftSpeed = 0.15f;

	public override void UnpackObstacle ()
	{
		base.UnpackObstacle ();
		curDrift = Random.value;
		baseHeight = transform.position.y;

		// Unpack replaces driftSpeed with a random value, so the serialized value never reaches
		// Update.
		driftSpeed = Random.Range(0.1f,0.2f);
	}
	protected override void Update ()
	{
		if(obstacle_Active)
		{
			curDrift += driftSpeed * LevelSpooler.PauseRatio * Time.deltaTime;
			transform.position = new Vector3(transform.position.x - LevelSpooler.Speed * parallax * LevelSpooler.PauseRatio * Time.deltaTime,baseHeight  + Mathf.PingPong(curDrift,heightDrift*2) - heightDrift, transform.position.z);

			// The left limit widens with the object's x scale, so wider objects are fully off
			// screen before they are packed.
			if(transform.position.x < -8.5f - Mathf.Abs(transform.localScale.x))
			{
				PackUpObstacle();
			}
		}
	}

}
