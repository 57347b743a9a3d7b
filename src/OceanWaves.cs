/*
 * Scrolls the ocean texture sideways at level speed, scaled by pause, and about every 0.07 seconds
 * jumps it a further 2/24 of a tile.
 */
using UnityEngine;

public class OceanWaves : MonoBehaviour {

	private float lastFrame = 0;
	private float frameLength = 0.07f;
	private float speedMod = 0.1f;

	void Update () {
		renderer.material.mainTextureOffset += new Vector2(speedMod * LevelSpooler.Speed * LevelSpooler.PauseRatio * Time.deltaTime, 0f);

		if (Time.time > lastFrame + frameLength) {
			lastFrame = Time.time;
			renderer.material.mainTextureOffset += new Vector2(2f/24f, 0f);
		}
	}
}
