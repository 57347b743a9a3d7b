/*
 * Scrolls a scenery piece left at the level speed times its parallax and hands the piece back to
 * its spooler when it passes the left edge. Until StartMoving runs, parallax stays 0, so the piece
 * stays still.
 */
using UnityEngine;

public class Landscape : MonoBehaviour
{
	float parallax = 0f;
	float parallaxScaleUp = 2.5f;
	public Locale locale = Locale.Atlantic;

	public void StartMoving(float parallax, LevelSpooler spooler)
	{
		// Parallax is scaled up: the spooler's 0.15 for foregrounds becomes 0.375, and 0.1 for
		// backgrounds becomes 0.25.
		this.parallax = parallaxScaleUp * parallax;
		this.spooler = spooler;
	}


	LevelSpooler spooler;

	// Update is called once per frame
	void Update ()
	{
		transform.localPosition = transform.localPosition + parallax * LevelSpooler.Speed * LevelSpooler.PauseRatio * Time.deltaTime * Vector3.left;

		if(transform.localPosition.x < -8.5f - Mathf.Abs(transform.localScale.x))
		{
			spooler.RecycleLandscape(this);
		}
	}

	public void PlayOut()
	{
		// Multiplies the current scroll rate by five.
		parallax *= 5f;
	}
}
