/*
 * Scrolls the sea floor as an endless strip of three 16-unit tiles. An offset grows with speed and
 * depth parallax. Each time the offset passes 16, the leftmost tile moves to the end and the
 * offset wraps back.
 */
using UnityEngine;
using System.Collections.Generic;

public class OceanFloor : MonoBehaviour 
{
	public Transform floor; //ocean floor prefab
	
	private float offset = 0f;
	private float parallaxScale = 1f;
	private List<Transform> floors = new List<Transform>();
	
	void Start () 
	{
		parallaxScale = OceanScenery.GetParallax(transform.position.z);
		for (int i = 0, max = 3; i < max; i++){
			Transform thisFloor = (Transform) Instantiate(floor);
			thisFloor.transform.parent = transform;
			thisFloor.localPosition = new Vector3(-16f + i * 16f, 0f, 0f);
			thisFloor.rotation = Quaternion.Euler(0f, 180f, 180f);
			floors.Add(thisFloor);
		}
	}
	
	void Update () 
	{
        offset += parallaxScale * LevelSpooler.Speed * LevelSpooler.PauseRatio * Time.deltaTime;
        if (offset > 16f) {
            offset -= 16f;
			// For example, offset 16.3 becomes 0.3, and the tiles redraw at -16.3, -0.3 and 15.7,
			// the same places as before, so the view never jumps.
			floors.Add(floors[0]);
			floors.RemoveAt(0);
        }
		
		for (int i = 0; i < floors.Count; i++){
			floors[i].transform.localPosition = new Vector3(-16f + i * 16f - offset, 0f, 0f);
		}
	}
}
