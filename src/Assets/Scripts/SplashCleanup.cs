/*
 * Removes its own game object five seconds after it starts.
 */
using UnityEngine;

public class SplashCleanup : MonoBehaviour 
{
	void Start () 
	{
		Destroy(gameObject, 5f);
	}
}
