/*
 * Jumps straight to the lobby scene as soon as this object starts.
 */
using UnityEngine;

public class PreloadSkip : MonoBehaviour 
{
	void Start () 
	{
		Application.LoadLevel("Lobby");
	}
}
