/*
 * Mine obstacle that picks one of two depths when placed and can explode, spawning an effect and
 * removing its own object.
 */
using UnityEngine;

public class Mine : BobbingObstacle 
{
	public bool positionOverride;
	public GameObject explosion;
	
	public override void UnpackObstacle ()
	{
		if (!positionOverride){
			float y = -2f;
			// Random.value is above 0.25 about three times in four, so most mines sit at -3.75 and
			// the rest at -2.
			if (Random.value > 0.25f){
				y = -3.75f;
			}
			transform.position = new Vector3(transform.position.x, y, transform.position.z);
		}
		
		base.UnpackObstacle ();
	}
	
	public override bool IsMine(){ return true; }

	public void Explode(){
		Instantiate(explosion, transform.position + 1.5f * Vector3.up, Quaternion.identity);
		Destroy(this.gameObject);
	}
}
