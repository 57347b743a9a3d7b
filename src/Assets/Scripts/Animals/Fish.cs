/*
 * Animates a sprite fish by cycling its textures every few frames and scrolls it left at the level
 * speed scaled by a depth-based parallax. Once it passes the left edge, it either respawns on the
 * right with a new depth, size and facing, or destroys itself when loop is off. StartMoving should
 * run after the fish is placed, because it reads the z position to set parallax and size.
 */
using UnityEngine;

public class Fish : MonoBehaviour
{

	public Texture2D[] fishAnimation;
	private Vector3 nativeScale;
	int frameCount = 0;
	int curFrame;
	public bool loop = true;

	// Use this for initialization
	void Awake ()
	{
		nativeScale = transform.localScale;
		// Random start frame and counter stagger the animation between fish; frameSkip is already
		// 5 here because field initializers run before Awake.
		curFrame = Random.Range(0,fishAnimation.Length);
		frameCount = Random.Range(0,frameSkip); 
	}

	float parallax = 1f;

	int frameSkip = 5;

	public void StartMoving()
	{
		parallax = OceanScenery.GetParallax(transform.position.z);
		// Depth maps to size: z of -0.5 gives t = 0 and 0.25 scale, and z of -2 gives t = 1 and
		// full scale.
		transform.localScale = nativeScale * Mathf.Lerp(0.25f,1f,(transform.position.z + 0.5f) / -1.5f);

		if(Random.value > 0.5f)
		{
			transform.localScale = new Vector3(-transform.localScale.x,transform.localScale.y,transform.localScale.z);
		}
	}
	// Update is called once per frame
	void Update ()
	{
		frameCount ++;
		// The frame advances only when the counter exceeds 5, so each texture shows for six
		// frames.
		if(frameCount > frameSkip)
		{
			frameCount = 0;
			curFrame = (curFrame + 1) % fishAnimation.Length;
			renderer.material.mainTexture = fishAnimation[curFrame];
		}

		// The x scale adds to the speed, so a mirrored fish with negative x scale swims slower
		// than an unmirrored one.
		transform.position = transform.position + (LevelSpooler.Speed * parallax + transform.localScale.x) * LevelSpooler.PauseRatio * Time.deltaTime * Vector3.left;

		if(transform.position.x < -8.5f - Mathf.Abs(transform.localScale.x * 2))
		{
			if(loop)
			{
				transform.position = new Vector3(Random.Range(9,12), Random.Range(-4.5f,-2f), Random.Range(-2.5f,-1f));
				transform.localScale = transform.localScale * Mathf.Lerp(0.5f,1f,transform.position.z / -2f);
				transform.localScale = nativeScale * Mathf.Lerp(0.5f,1f,transform.position.z / -2f);
				if(Random.value > 0.5f)
				{
					transform.localScale = new Vector3(-transform.localScale.x,transform.localScale.y,transform.localScale.z);
				}

				parallax = OceanScenery.GetParallax(transform.position.z);
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}
}
