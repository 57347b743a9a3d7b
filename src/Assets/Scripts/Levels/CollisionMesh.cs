/*
 * On Start, adds a Rigidbody if there is none, makes it kinematic, and tags the object "Obstacle".
 */
using UnityEngine;

public class CollisionMesh : MonoBehaviour
{
	public Obstacle obstacle;

	void Start()
	{
		if(!rigidbody)
		{
			gameObject.AddComponent<Rigidbody>();
		}
		
		rigidbody.isKinematic = true;
		tag = "Obstacle";
	}
}
