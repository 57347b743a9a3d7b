/*
 * A penguin on an ice floe. It flips through a walk cycle until the whale comes within a
 * speed-scaled distance. It then jumps once in four timed stages (crouch, rise, fall, land) and
 * returns to walking. Each jump is reported to TheRussianJudge, and Reset re-arms the jump when
 * the floe is reused.
 */
using UnityEngine;
using System.Collections;

public class Penguin : MonoBehaviour 
{
	public Texture2D[] penguinAnimation;
	/// <summary>
	/// Only Normal and JumpDown advance frames in Update; the other stages hold one fixed texture.
	/// </summary>
	private enum PenguinBehavior{ Normal, ReadyJump, JumpUp, JumpDown, Land }
	private PenguinBehavior pBehave = PenguinBehavior.Normal;
	
	/// <summary>
	/// Set when a jump starts, so each penguin jumps only once until Reset.
	/// </summary>
	private bool jumped = false;
	private int curFrame = 0;
	private float lastFrame = 0f;
	private float jumpHeight = -2f;
	private float jumpThresh = 2f;
	private float frameSkipNormal = 0.15f;
	private float frameSkipJumpDown = 0.06f;
	private float readyTime = 0.2f;
	private float upTime = 0.3f;
	private float downTime = 0.45f;
	private float landTime = 0.1f;
	
	void Start () 
	{
		// Jitters the frame interval by ±0.025 s so penguins on one floe do not walk in step.
		frameSkipNormal = Random.Range(frameSkipNormal - 0.025f, frameSkipNormal + 0.025f);
	}
	
	void Update () 
	{
		if (pBehave == PenguinBehavior.Normal){
			if (Time.time > lastFrame + frameSkipNormal){
				lastFrame = Time.time;
				curFrame = (curFrame + 1) % penguinAnimation.Length;
				renderer.material.mainTexture = penguinAnimation[curFrame];
			}
			
			if (!jumped){
				// The trigger distance grows with speed. At speed 6.5 the penguin jumps once its x
				// is less than 2 past the whale's; at speed 13 the limit is 4.
				if (transform.position.x - Whale.whale.transform.position.x < jumpThresh * (LevelSpooler.Speed / 6.5f)){
					StartCoroutine(Jump());
				}
			}
		}
		else if (pBehave == PenguinBehavior.JumpDown){
			if (Time.time > lastFrame + frameSkipJumpDown){
				lastFrame = Time.time;
				curFrame = (curFrame + 1) % penguinAnimation.Length;
				renderer.material.mainTexture = penguinAnimation[curFrame];
			}
		}
	}
	
	public void Hide(){
		renderer.enabled = false;
	}
	
	public void Show(){
		renderer.enabled = true;
	}
	
	public void Reset(){
		jumped = false;
		// The same ±0.025 s jitter as Start, drawn again for each reuse.
		frameSkipNormal = Random.Range(0.15f - 0.025f, 0.15f + 0.025f);
	}
	
	IEnumerator Jump(){
		jumped = true;
		TheRussianJudge.PlusPenguin();
		Vector3 startLoc = transform.localPosition;
		// A random height in local space, drawn again for each jump.
		jumpHeight = Random.Range(-2.5f, -1.5f);
		Vector3 jumpLoc = startLoc + new Vector3(0f, jumpHeight, 0f);
		float t = 0f;
		
		//Ready
		pBehave = PenguinBehavior.ReadyJump;
		renderer.material.mainTexture = penguinAnimation[1];
		t = 0f;
		while (t < 1){
			// Each stage advances t by time scaled with PauseRatio, so the stage lengths (0.2,
			// 0.3, 0.45 and 0.1 s) stretch with the same ratio that drives scrolling.
			t += LevelSpooler.PauseRatio * Time.deltaTime / readyTime;
			yield return null;
		}
		
		//Jump up
		pBehave = PenguinBehavior.JumpUp;
		renderer.material.mainTexture = penguinAnimation[0];
		t = 0f;
		while (t < 1){
			t += LevelSpooler.PauseRatio * Time.deltaTime / upTime;
			// 2t − t² eases out: it covers 75% of the rise by t = 0.5, then slows at the top.
			transform.localPosition = Vector3.Lerp(startLoc, jumpLoc, 2f * t - t*t);
			yield return null;
		}

		//Jump down
		pBehave = PenguinBehavior.JumpDown;
		renderer.material.mainTexture = penguinAnimation[1];
		t = 0f;
		while (t < 1){
			t += LevelSpooler.PauseRatio * Time.deltaTime / downTime;
			// 1 − t² eases in on the way back: at t = 0.5 only a quarter of the drop is done, then
			// it speeds up.
			transform.localPosition = Vector3.Lerp(startLoc, jumpLoc, 1f - t*t);
			yield return null;
		}
		
		//Land
		pBehave = PenguinBehavior.Land;
		renderer.material.mainTexture = penguinAnimation[1];
		t = 0f;
		while (t < 1){
			t += LevelSpooler.PauseRatio * Time.deltaTime / landTime;
			yield return null;
		}
		
		//Resume
		pBehave = PenguinBehavior.Normal;
	}
}
