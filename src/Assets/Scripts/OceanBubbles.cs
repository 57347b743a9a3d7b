/*
 * Keeps bubble particles in step with scrolling: higher speed gives shorter lifetime and faster
 * playback.
 */
using UnityEngine;

public class OceanBubbles : MonoBehaviour 
{
	void Update () 
	{
		particleSystem.startLifetime = 20f / LevelSpooler.Speed;
		particleSystem.playbackSpeed = LevelSpooler.PauseRatio * 0.9f * LevelSpooler.Speed / 5f;
	}
}
