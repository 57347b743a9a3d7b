/*
 * Whaler obstacle with a wider exit margin and a horn sound when placed.
 */
using UnityEngine;

public class Whaler : BobbingObstacle 
{
	/// <summary>
	/// Adds 3 units to the off-screen distance before pack-up.
	/// </summary>
	public override float padding { get { return 3f; } }
	
	public override void UnpackObstacle ()
	{
		base.UnpackObstacle();
		AudioManager.manager.Horn();
	}
}
