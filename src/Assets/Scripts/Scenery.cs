/*
 * Moves a background piece leftward at a speed set by its depth. StartMoving fixes that speed, a
 * depth-based size and a random mirror. Once the piece passes the left edge, it either respawns at
 * a random place on the right or is destroyed.
 */
using UnityEngine;

/**
 * Base class for ocean scenery that scrolls across the screen
 */
public class Scenery : MonoBehaviour 
{
	public bool loop = true;
	/// <summary>
	/// Zero until StartMoving, so a piece that has not been started stays still.
	/// </summary>
	private float parallaxEffect = 0;
	/// <summary>
	/// Captured in Awake so each resize starts from the prefab scale instead of compounding.
	/// </summary>
	private Vector3 nativeScale = new Vector3();
	
	void Awake()
	{
		nativeScale = transform.localScale;
	}
	
	public void StartMoving()
	{
		parallaxEffect = OceanScenery.GetParallax(transform.position.z);
		// Deeper pieces are bigger: z 0 gives half scale, z -1 gives 0.75, and z -2 or deeper
		// gives full scale.
		transform.localScale = nativeScale * Mathf.Lerp(0.5f, 1f, transform.position.z / -2f);
		
		if (Random.value > 0.5f){
			transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
		}
	}
	
	protected virtual void Update () 
	{
        transform.position += LevelSpooler.Speed * parallaxEffect * LevelSpooler.PauseRatio * Time.deltaTime * Vector3.left;

        // The margin is twice the width so that wide pieces are fully off screen before they wrap.
        if (transform.position.x < -8.5f - Mathf.Abs(transform.localScale.x*2f)) {
			if (loop){
				transform.position = new Vector3(Random.Range(9, 12), Random.Range(-5f, -4f), Random.Range(-2.5f, -1f));
				transform.localScale *= Mathf.Lerp(0.5f, 1f, transform.position.z / -2f);
		
				//Resize for depth
				transform.localScale = nativeScale * Mathf.Lerp(0.5f, 1f, transform.position.z / -2f);

				if (Random.value > 0.5f){
					transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
				}
				
				parallaxEffect = OceanScenery.GetParallax(transform.position.z);
			}
			else{
				Destroy(gameObject);
			}
		}
	}
}
