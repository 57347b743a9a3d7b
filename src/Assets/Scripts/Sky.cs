/*
 * Slowly scrolls the sky texture sideways, scaled by the level's pause ratio.
 */
using UnityEngine;

public class Sky : MonoBehaviour 
{
	private float offset = 0f;
	private float speed = 0.01f;
	
	void Update ()
	{
		offset += speed * LevelSpooler.PauseRatio * Time.deltaTime;
		renderer.material.mainTextureOffset = new Vector2(offset, 0f);
	}
}
