/*
 * Scrolls the water surface as a row of animated wave sprites spaced 2 × scale apart. When the
 * offset passes one spacing, the front wave moves to the back and its animation is re-randomised.
 */
using UnityEngine;
using System.Collections.Generic;

public class OceanSurface : MonoBehaviour 
{
	public Wave wave;
	public Transform ocean;
	
	private float offset = 0f;
	private float vOffset = 0.05f; //vertical offset to be closer to see
	private float scale = 0.35f;
	private List<Wave> waves = new List<Wave>();
	
	void Start () 
	{
		// Replaces the field's initial value, so every wave uses -0.3.
		vOffset = -0.3f;
		// With scale 0.35, 8 / 0.35 truncates to 22, so 26 waves are made, reaching from x -8.5 to
		// 9.0.
		for (int i = 0, max = (int)(8f/scale) + 4; i < max; i++){
			Wave w = (Wave) Instantiate(wave, new Vector3(-8.5f + 2f * i*scale, vOffset, -3f), Quaternion.Euler(0f, 180f, 180f));
			w.transform.localScale = scale * Vector3.one;
            w.transform.parent = transform;
			waves.Add(w);
		}
	}
	
	void Update () 
	{
        offset += LevelSpooler.Speed * LevelSpooler.PauseRatio * Time.deltaTime;
        if (offset > 2f * scale) {
            offset -= 2f * scale;
			Wave temp = waves[0];
			waves.Add(temp);
			temp.ResetCounts(); //refresh animation
			waves.RemoveAt(0);
        }
		
		for (int i = 0; i < waves.Count; i++){
			waves[i].transform.position = new Vector3(-8.5f + 2f * i*scale - offset, vOffset, -3f);
		}
	}
}
