/*
 * Animates the whale by swapping the UV coordinates of its quad mesh between cells of a sprite
 * sheet, at 7.5 frames per second scaled by PauseRatio. Awake builds jump, fall and swim frame
 * tables and shows a swim frame; PlayerControls calls Jump, Apex, Swim and Die to choose which
 * table Update steps through. The jump plays once and holds its last frame, Apex shows one flip
 * frame before the fall frames loop, swimming loops, and Die freezes the sprite upside down.
 */
using UnityEngine;
using System.Collections.Generic;

public class Whale : MonoBehaviour {

	public static Whale whale;

	private Mesh mesh;

	private float targetFPS = 7.5f;
	private int curApex = 0;

	private int curFrame = 0;
	private float frameLength = 1f;
	private float frameProgress = 0f;

	/// <summary>
	/// Each table maps a frame index to the four UV corners of one sprite-sheet cell.
	/// </summary>
	private Dictionary<int, Vector2[]> jumpUV = new Dictionary<int, Vector2[]>();
	private Dictionary<int, Vector2[]> fallUV = new Dictionary<int, Vector2[]>();
	private Dictionary<int, Vector2[]> swimUV = new Dictionary<int, Vector2[]>();
	
	private WhaleMovement movement = WhaleMovement.Swim;

	void Awake() {
		whale = this;
		mesh = GetComponent<MeshFilter>().mesh;

		// 1 / 7.5 gives about 0.133 s per frame.
		frameLength = 1f / targetFPS;

		renderer.material.mainTextureScale = Vector2.one;
		renderer.material.mainTextureOffset = Vector2.zero;

		// Each cell is half the texture wide and an eighth high; indices 0 and 3 are its left
		// edge, 1 and 2 its right, with 3 and 1 at the top.
		Vector2[] jT = new Vector2[4];
		Vector2[] jT1 = new Vector2[4];
		Vector2[] jT2 = new Vector2[4];
		Vector2[] jT3 = new Vector2[4];

		// ***** JUMP 0 *****
		jT[0] = new Vector2(0f, 0.875f);
		jT[3] = new Vector2(0f, 1f);
		jT[1] = new Vector2(0.5f, 1f);
		jT[2] = new Vector2(0.5f, 0.875f);

		// ***** JUMP 1 *****
		jT1[0] = new Vector2(0.5f, 0.875f);
		jT1[3] = new Vector2(0.5f, 1f);
		jT1[1] = new Vector2(1f, 1f);
		jT1[2] = new Vector2(1f, 0.875f);

		// ***** JUMP 2 *****
		jT2[0] = new Vector2(0f, 0.75f);
		jT2[3] = new Vector2(0f, 0.875f);
		jT2[1] = new Vector2(0.5f, 0.875f);
		jT2[2] = new Vector2(0.5f, 0.75f);

		// ***** JUMP 3 *****
		jT3[0] = new Vector2(0.5f, 0.75f);
		jT3[3] = new Vector2(0.5f, 0.875f);
		jT3[1] = new Vector2(1f, 0.875f);
		jT3[2] = new Vector2(1f, 0.75f);

		jumpUV.Add(0, jT);
		jumpUV.Add(1, jT1);
		jumpUV.Add(2, jT2);
		jumpUV.Add(3, jT3);
		// Fall frames reuse jump cells in a different order.
		fallUV.Add(0, jT3);
		fallUV.Add(1, jT1);
		fallUV.Add(2, jT);
		fallUV.Add(3, jT1);



		Vector2[] sT = new Vector2[4];
		Vector2[] sT1 = new Vector2[4];
		Vector2[] sT2 = new Vector2[4];
		Vector2[] sT3 = new Vector2[4];
		Vector2[] sT4 = new Vector2[4];

		// ***** SWIM 0 *****
		sT[0] = new Vector2(0f, 0.625f);
		sT[3] = new Vector2(0f, 0.75f);
		sT[1] = new Vector2(0.5f, 0.75f);
		sT[2] = new Vector2(0.5f, 0.625f);

		// ***** SWIM 1 *****
		sT1[0] = new Vector2(0.5f, 0.625f);
		sT1[3] = new Vector2(0.5f, 0.75f);
		sT1[1] = new Vector2(1f, 0.75f);
		sT1[2] = new Vector2(1f, 0.625f);
		
		// ***** SWIM 2 *****
		sT2[0] = new Vector2(0f, 0.5f);
		sT2[3] = new Vector2(0f, 0.625f);
		sT2[1] = new Vector2(0.5f, 0.625f);
		sT2[2] = new Vector2(0.5f, 0.5f);
		
		// ***** SWIM 3 *****
		sT3[0] = new Vector2(0.5f, 0.5f);
		sT3[3] = new Vector2(0.5f, 0.625f);
		sT3[1] = new Vector2(1f, 0.625f);
		sT3[2] = new Vector2(1f, 0.5f);

		
		// ***** SWIM 4 *****
		sT4[0] = new Vector2(0f, 0.375f);
		sT4[3] = new Vector2(0f, 0.5f);
		sT4[1] = new Vector2(0.5f, 0.5f);
		sT4[2] = new Vector2(0.5f, 0.375f);

		
		swimUV.Add(0, sT);
		swimUV.Add(1, sT1);
		swimUV.Add(2, sT2);
		swimUV.Add(3, sT3);
		swimUV.Add(4, sT4);


		// movement starts as Swim, so this shows swimUV[1].
		if (movement == WhaleMovement.Jump) {
			curFrame = ((curFrame + 1) % jumpUV.Count);
			mesh.uv = jumpUV[curFrame];
		} else {
			curFrame = ((curFrame + 1) % swimUV.Count);
			mesh.uv = swimUV[curFrame];
		}
	}

	public void Jump() {
		curFrame = 0;
		movement = WhaleMovement.Jump;
	}

	public void Apex() {
		curApex = 0;
		movement = WhaleMovement.JumpFlip;
	}

	public void Swim() {
		movement = WhaleMovement.Swim;
	}

	private int frameSkip { get {
			if (movement == WhaleMovement.JumpFlip) {
				return 2;
			} else {
				return 6;
			}
		} }

	void Update () {

		if (movement != WhaleMovement.Die) {

			frameProgress += LevelSpooler.PauseRatio * Time.deltaTime;

			if (frameProgress > frameLength) {
				// Repeat keeps the remainder, so 0.15 s against 0.133 s leaves about 0.017 s
				// toward the next frame; only one frame advances per Update.
				frameProgress = Mathf.Repeat(frameProgress, frameLength);

				if (movement == WhaleMovement.Jump) {

					// Jump advances from frame 0 up to 3, then holds there.
					if (curFrame < 3) {
						curFrame = ((curFrame + 1) % jumpUV.Count);
						mesh.uv = jumpUV[curFrame];
					}
					
				} else if (movement == WhaleMovement.JumpFlip) {
					
					// The first tick after Apex shows fallUV[0]; the next switches to Fall without
					// changing the UVs, and Fall then continues from curFrame.
					if (curApex == 1) {
						movement = WhaleMovement.Fall;
					} else {
						curApex = 1;
						mesh.uv = fallUV[0];
					}
					
				} else if (movement == WhaleMovement.Fall) {

					curFrame = ((curFrame + 1) % fallUV.Count);
					mesh.uv = fallUV[curFrame];

				} else if (movement == WhaleMovement.Swim) {

					curFrame = ((curFrame + 1) % swimUV.Count);
					mesh.uv = swimUV[curFrame];

				}
			}
		}
	}

	/// <summary>
	/// Flips the Y scale to turn the sprite upside down; the guard stops a second call flipping it
	/// back, and Update stops animating afterwards.
	/// </summary>
	public void Die() {
		if (movement != WhaleMovement.Die) {
			movement = WhaleMovement.Die;
			mesh.uv = jumpUV[1];
			transform.localScale = new Vector3(transform.localScale.x, -transform.localScale.y, transform.localScale.z);
		}
	}
}
