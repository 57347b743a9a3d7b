/*
 * Kills the player when this trigger enters an Obstacle-tagged collider, taking the Obstacle from
 * that object or from its parent and passing the wagon flag.
 */
using UnityEngine;

public class PlayerCollider : MonoBehaviour {

	public bool wagon = false;

	public void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "Obstacle"){
			Obstacle obst = col.gameObject.GetComponent<Obstacle>();
			if (obst){
				PlayerControls.player.Die(obst, wagon);
			}
			else{
				obst = col.transform.parent.GetComponent<Obstacle>();
				PlayerControls.player.Die(obst, wagon);
			}

		}
	}
}
