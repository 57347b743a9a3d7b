/*
 * A single persistent AudioManager plays looping lobby and credits music, or cycles through the
 * game tracks one after another. During game music, it muffles the sound with a low-pass filter as
 * the whale drops lower. Each TurnOn method swaps in a fresh AudioSource and returns early if that
 * mode is already playing. The static musicIndex works as a generation counter, so a running
 * coroutine stops once any later call bumps it. The static wrappers need Awake to have set manager
 * first.
 */
using UnityEngine;
using System.Collections;

public class AudioManager : MonoBehaviour
{
	AudioSource source;
	AudioLowPassFilter lowPass;

	MusicMode mode = MusicMode.None;

	public AudioClip[] music;
	public AudioClip lobby;
	public AudioClip credits;

	int musictrack;

	float baseVolume;

	public AudioClip splash;
	public AudioClip horn;
	public AudioClip ice;

	public AudioClip jump;
	public AudioClip drown;
	public AudioClip mine;
	public AudioClip wham;

	public AudioClip gameOver;

	float volumeBoost = 1.5f;

	public static AudioManager manager = null;

	void Awake()
	{
		baseVolume = 0.5f;

		manager = this;
		// The object survives scene loads, so the current track and mode carry over between
		// scenes.
		DontDestroyOnLoad(gameObject);

		musictrack = Random.Range(0, music.Length);
	}

	/// <summary>
	/// Each music change increments this; a coroutine keeps its own copy and stops as soon as the
	/// two differ.
	/// </summary>
	static int musicIndex;


	public static void StartLevelMusic(AudioLowPassFilter lowP)
	{
		manager.TurnOnGameMusic(lowP);
	}

	public static void StartLobbyMusic()
	{
		manager.TurnOnLobbyMusic();
	}

	public static void StartCreditsMusic()
	{
		manager.TurnOnCreditsMusic();
	}


	public void TurnOnLobbyMusic()
	{
		if(mode == MusicMode.Lobby)return;

		Destroy(source);
		source = gameObject.AddComponent<AudioSource>();

		musicIndex++;

		mode = MusicMode.Lobby;
		source.volume = baseVolume;
		source.clip = lobby;
		source.loop = true;
		source.Play();
	}

	public void TurnOnCreditsMusic()
	{
		if(mode == MusicMode.Credits)return;
		Destroy(source);
		source = gameObject.AddComponent<AudioSource>();

		musicIndex++;

		mode = MusicMode.Credits;
		source.volume = baseVolume;
		source.clip = credits;
		source.loop = true;
		source.Play();
	}
	public void TurnOnGameMusic(AudioLowPassFilter lowP)
	{
		if(mode == MusicMode.Game)return;
		Destroy(source);
		source = gameObject.AddComponent<AudioSource>();
		// lowPass is assigned only here, so Update and GameOverFadeOut expect game music to have
		// been started at least once.
		lowPass = lowP;
	
		musicIndex++;

		mode = MusicMode.Game;
		source.loop = false;
		source.volume = baseVolume;

		// The track index wraps: with three tracks, index 2 advances to 0.
		musictrack = (musictrack + 1) % music.Length; 
		source.clip = music[musictrack];
		source.Stop();
		source.Play();
	}

	IEnumerator MusicLoop()
	{
		musicIndex++;
		int index = musicIndex;
		source.Stop();
		while(mode == MusicMode.Game && index == musicIndex)
		{
			musictrack = (musictrack + 1) % music.Length; 
			source.clip = music[musictrack];
			source.Stop();
			source.Play();

			while(source.isPlaying && index == musicIndex)
			{
				yield return 0 ;
			}
		}
	}

	void Update()
	{
		if(mode == MusicMode.Game)
		{
			// convert runs from 0 at whale y = -1.5 up to 1 at y = -0.5. At y = -1, the cutoff is
			// about 5275 Hz and the volume is 0.5 × 1.25 = 0.625; Lerp clamps, so anything lower
			// stays at 550 Hz and 0.75.
			float convert = Whale.whale.transform.position.y + 1.5f;
			if(convert > 1f)
			{
				lowPass.enabled = false;
				source.volume = baseVolume;
			}
			else
			{
				lowPass.enabled = true;
				lowPass.cutoffFrequency = Mathf.Lerp(550,10000,convert);
				source.volume = baseVolume * Mathf.Lerp(volumeBoost,1,convert);
			}

			if(Input.GetKeyDown(KeyCode.Alpha9))
			{
				source.pitch += 0.05f;
			}
			else if(Input.GetKeyDown(KeyCode.Alpha0))
			{
				source.pitch -= 0.05f;
			}

			// Game tracks don't loop, so when one finishes the next track starts here.
			if(!source.isPlaying)
			{
				musictrack = (musictrack + 1) % music.Length; 
				source.clip = music[musictrack];
				source.Stop();
				source.Play();
			}
		}
	}

	public void Splash()
	{
		source.PlayOneShot(splash);
	}
	public void Horn()
	{
		source.PlayOneShot(horn);
	}
	public void IceFloe()
	{
		source.PlayOneShot(ice);
	}
	public void Jump()
	{
		source.PlayOneShot(jump);
	}
	public void DrownSound()
	{
		source.PlayOneShot(drown);
	}
	public void MineHit()
	{
		source.PlayOneShot(mine);
	}
	public void ObstacleHit()
	{
		source.PlayOneShot(wham);
	}

	public void GameOver()
	{
		StartCoroutine(GameOverFadeOut());
	}
	/// <summary>
	/// The music fades to silence over one second and the game-over clip plays. After waiting for
	/// the clip's length, the interrupted track resumes where it stopped and fades back in over
	/// three seconds. Setting mode to None stops Update from driving the music. Any TurnOn call in
	/// the meantime changes musicIndex, which cancels the fades and the resume.
	/// </summary>
	IEnumerator GameOverFadeOut()
	{
		musicIndex++;
		int index = musicIndex;
		mode = MusicMode.None;
		float timer = 1f;
		float startV = source.volume;
		float endV = 0f;
		float t = 0f;
		// The track's playback position is saved so the resume can pick up from the same point.
		float progress = source.time;
		while(t < 1f && musicIndex == index)
		{
			t += Time.deltaTime/timer;
			source.volume = Mathf.Lerp(startV,endV,t);
			yield return 0;
		}

		lowPass.enabled = false;
		source.Stop();
		source.volume = baseVolume;
		source.PlayOneShot(gameOver);
		t = 0f ;
		timer = gameOver.length;
		while(t < 1)
		{
			t += Time.deltaTime/timer;
			yield return 0;
		}



		if(mode == MusicMode.None && musicIndex == index)
		{
		
			t = 0 ;
			timer = 3f;
			source.time = progress;
			source.Play();
			while(t < 1 && mode == MusicMode.None && musicIndex == index)
			{
				t += Time.deltaTime/timer;
				if(source){
				source.volume = Mathf.Lerp(endV,startV,t);
				}
				yield return 0;
			}
		}
	}

}
