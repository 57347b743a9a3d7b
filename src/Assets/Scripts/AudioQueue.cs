/*
 * On Start, adds an AudioListener at the persistent AudioManager's position and asks it for this
 * scene's music mode. Game mode passes along a newly added low-pass filter.
 */
using UnityEngine;

public class AudioQueue : MonoBehaviour
{

	public MusicMode mode;
	
	// Use this for initialization
	void Start ()
	{
		gameObject.AddComponent<AudioListener>();
		transform.position = AudioManager.manager.transform.position;
							
		switch(mode)
		{
		case MusicMode.Lobby:
			AudioManager.StartLobbyMusic();
			break;
		case MusicMode.Credits:
			AudioManager.StartCreditsMusic();
			break;
		case MusicMode.Game:
			AudioManager.StartLevelMusic(gameObject.AddComponent<AudioLowPassFilter>());
			break;
		}
	}
}
