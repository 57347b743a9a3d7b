/*
 * An obstacle that, on unpack, builds a row of 2 to 4 randomly chosen barrel pieces as its
 * children. Nearly always it also adds a mine, either in a gap at the row's center or hanging
 * below it. Every spawned object goes into bits, so PackUpObstacle can destroy them before the
 * base class packs up.
 */
using UnityEngine;
using System.Collections.Generic;

public class BarrelCluster : Obstacle
{
	int numBits = 1;
	public BarrelBit[] barrelBits;
	public Mine mine;

	List<GameObject> bits = new List<GameObject>();
  	float barrelWidth = 1.15f;

	public override float padding {
		get {
			return 2f;
		}
	}

	public override void UnpackObstacle()
	{
		base.UnpackObstacle();

		float rand = Random.value;
		// The row has 2 barrels 30% of the time, 3 barrels 40% of the time, and 4 barrels 30% of
		// the time.
		if(rand < 0.3f)
		{
			numBits = 2;
		}
		else if(rand < 0.7f)
		{
			numBits = 3;
		}
		else
		{	
			numBits = 4;
		}

		bool singleCenter = false;
		if(Random.value  < 0.99f)
		{
			Mine newMine = Instantiate(mine) as Mine;
			newMine.transform.parent = transform;
			numBits = Mathf.Clamp(numBits,2,4);
			if(Random.value < 0.5f)
			{
				newMine.positionOverride = true;
				newMine.transform.localPosition = new Vector3(0,-1.4f,0);
				singleCenter = true;
			}
			else
			{
				newMine.positionOverride = true;
				newMine.transform.localPosition = new Vector3(0,-3.75f,0);
			}

			bits.Add(newMine.gameObject);
		}

		// With a centered mine, the row splits into two halves with a gap between them. For 3
		// barrels: the left half is x = -1.75, and the right half is 1.25 and 2.4. For 4 barrels:
		// -2.5 and -1.35, then 1.6 and 2.75.
		if(singleCenter)
		{
			float delt = 0.75f;
			if(numBits % 2 == 0)
			{
				delt = 1f;
			}
			for(int i =0 ; i < numBits/2 ; i++)
			{

				BarrelBit barrel = barrelBits[Random.Range(0,barrelBits.Length)];
				barrel = Instantiate(barrel,transform.position + new Vector3(-(numBits-1)/2f - delt + i*barrelWidth, 0,0),barrel.transform.rotation) as BarrelBit;
				barrel.transform.parent = transform;

				bits.Add(barrel.gameObject);
			}

			if(numBits % 2 == 1)
			{
				delt = 1.1f;
			}
			else
			{
				delt = 0.8f;
			}
			for(int i =numBits/2 ; i < numBits ; i++)
			{
				
				BarrelBit barrel = barrelBits[Random.Range(0,barrelBits.Length)];
				barrel = Instantiate(barrel,transform.position + new Vector3(-(numBits-1)/2f + delt + i*barrelWidth, 0,0),barrel.transform.rotation) as BarrelBit;
				barrel.transform.parent = transform;

				bits.Add(barrel.gameObject);
			}
		}
		else
		{
			// Without a gap, barrels start at -(n-1)/2 and step 1.15. For 3 barrels, that gives
			// -1, 0.15 and 1.3.
			for(int i =0 ; i < numBits ; i++)
			{
				BarrelBit barrel = barrelBits[Random.Range(0,barrelBits.Length)];
				barrel = Instantiate(barrel,transform.position + new Vector3(-(numBits-1)/2f + i*barrelWidth, 0,0),barrel.transform.rotation) as BarrelBit;
				barrel.transform.parent = transform;

				bits.Add(barrel.gameObject);
			}
		}
	}

	protected override void PackUpObstacle ()
	{
		// The mine is in bits too, so it is destroyed along with the barrels.
		foreach(GameObject obj in bits)
		{
			Destroy(obj);
		}
		bits.Clear();
		base.PackUpObstacle ();
	}
}
