/*
 * Animates a wave sprite by swapping its texture every ten rendered frames. It starts at a random
 * texture and phase so neighbouring waves differ.
 */
using UnityEngine;

public class Wave : MonoBehaviour 
{	
	public Texture2D[] waves;
	
	private int curMat = 0;
	private int frameCount = 0;
	private int frameSkip = 10;
	
	void Start() 
	{
		curMat = Random.Range(0, waves.Length);
		renderer.material.mainTexture = waves[curMat];
		// Because the counter is frame-based, the animation rate follows the frame rate.
		frameCount = Random.Range(0, frameSkip);
	}
	
	void Update () 
	{
		frameCount++;
		if (frameCount >= frameSkip){
			frameCount = 0;
			curMat = (curMat + 1) % waves.Length;
			renderer.material.mainTexture = waves[curMat];
		}
	}
	
	public void ResetCounts(){
		curMat = Random.Range(0, waves.Length);
		// The new texture only shows at the next swap.
		frameCount = Random.Range(0, frameSkip);
	}
}
