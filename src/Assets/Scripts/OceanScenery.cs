/*
 * Fills the background with ten random kelp and four fish at random places and depths. GetParallax
 * supplies the depth-to-speed factor that the scrolling pieces use.
 */
using UnityEngine;

public class OceanScenery : MonoBehaviour 
{	
	public Fish fish; //fish prefab
	public Scenery[] kelp; //kelp prefabs
	public bool warmStart = true; //should the scenery start moving immediatly?
	private int numKelp = 10;
	private int numFish = 4;
	
	void Start () 
	{
		for (int i = 0; i < numKelp; i++){
			Scenery k = (Scenery) Instantiate(kelp[Random.Range(0, kelp.Length)]);
            k.transform.parent = transform;
			// Integer Random.Range gives a whole x from -8 to 9.
			k.transform.position = new Vector3(Random.Range(-8, 10), Random.Range(-5f, -4f), Random.Range(-2.5f, -1f));
			k.StartMoving();
		}
		
		for (int i = 0; i < numFish; i++){
			Fish f = (Fish) Instantiate(fish);
            f.transform.parent = transform;
			//ocean floor is about -4.5f
			f.transform.position = new Vector3(Random.Range(-8, 10), Random.Range(-4.5f, -2f), Random.Range(-2f, -0.75f));
			f.StartMoving();
		}
	}
	
	public static float GetParallax(float depth)
	{
		// Deeper pieces move faster: z 0 gives 0.25, z -1.25 gives 0.725 and z -2.5 gives 1.2.
		// Lerp clamps, so depths beyond either end keep the end value.
		return Mathf.Lerp(0.25f, 1.2f, depth / -2.5f);
	}
	
	void Update () 
	{
	
	}
}
