/*
 * Runs the level. Static Speed and PauseRatio set the pace for every scrolling object. Awake picks
 * a locale and sky and pre-instantiates an obstacle pool far off-screen to the right. Start resets
 * the statics and lays out three foreground and three background landscapes. It then runs a timer
 * that moves obstacles from the pending pool to the active list, and FreeObstacle returns them.
 * Landscapes recycle through RecycleLandscape when they exit left, and Death freezes spawning and
 * brakes Speed to zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelSpooler : MonoBehaviour
{
	public Landscape[] AustraliaBackgrounds;
	public Landscape[] AustraliaForegrounds;
	public Landscape[] AtlanticBackgrounds;
	public Landscape[] AtlanticForegrounds;
	public Landscape[] OregonBackgrounds;
	public Landscape[] OregonForegrounds;

	public Texture2D atlanticSky;
	public Texture2D australiaSky;
	public Texture2D oregonSky;

	List<Landscape> activeForegroundLandscapes = new List<Landscape>();
	List<Landscape> activeBackgroundLandscapes = new List<Landscape>();

	float baseSpeed = 6.5f;
	int landScapeCount = 3;

	float speedIncreaseRate = 0.05f;
	
	Locale currentLocation = Locale.Atlantic;


	public Obstacle[] obstacleList;

	/// <summary>
	/// The first obstacle comes after one second; each later delay is drawn from 2.75 to 3.25
	/// seconds.
	/// </summary>
	float curObstacleDelay = 1f;

	float minObstacleDelay = 2.75f;
	
	float maxObstacleDelay = 3.25f;

	/// <summary>
	/// The obstacle pool: pending objects wait far off-screen, and active ones are in play until
	/// FreeObstacle moves them back.
	/// </summary>
	List<Obstacle> activeObtacles = new List<Obstacle>();
	List<Obstacle> pendingObstacles = new List<Obstacle>();


	public static LevelSpooler spooler;
	/// <summary>
	/// Toggles the pause. Anything that multiplies by PauseRatio stops moving at 0 and resumes at
	/// 1.
	/// </summary>
	public static void Pause()
	{
		if(!isPaused)
		{
			pauseRatio = 0f;
			isPaused = true;
		}
		else
		{
			isPaused = false;
			pauseRatio = 1f;
		}
	}

	static bool isPaused = false;
	/// <summary>
	/// Static values outlive a scene, so Start resets Speed and gameOver.
	/// </summary>
	public static float Speed = 6.5f;
	static float pauseRatio = 1f;

	public static float PauseRatio
	{
		get { return pauseRatio; }
	}

	public Renderer sky;

	public static bool gameOver = false;

	public void Awake()
	{
		if(forceObstacle)
		{
			// When forceObstacle is set, the pool holds four copies of it in place of
			// obstacleList.
			for(int i =0 ; i < 4;i++)
			{
				Obstacle obj = Instantiate(forceObstacle,
				                           new Vector3(100 + forceObstacle.padding,forceObstacle.transform.position.y,forceObstacle.transform.position.z),
				                           forceObstacle.transform.rotation) as Obstacle;
				pendingObstacles.Add(obj);
			}
		}
		else
		{

			foreach(Obstacle o in obstacleList)
			{
				Obstacle obj = Instantiate(o,
				                           new Vector3(100 + o.padding,o.transform.position.y,o.transform.position.z),
				                           o.transform.rotation) as Obstacle;
				pendingObstacles.Add(obj);
			}
		}

		// Each of the three locales comes up about one third of the time.
		float rand = Random.value;
		if(rand < 0.33f)
		{
			currentLocation = Locale.Atlantic;
			sky.material.mainTexture = atlanticSky;

		}
		else if( rand < 0.67f)
		{
			currentLocation = Locale.Australia;
			sky.material.mainTexture = australiaSky;
		}
		else
		{
			currentLocation = Locale.Oregon;
			sky.material.mainTexture = oregonSky;
		}
	}


	// Use this for initialization
	void Start ()
	{
		gameOver = false;
		Speed = baseSpeed;
		spooler = this;

		Landscape[] fore;
		Landscape[] back;

		switch (currentLocation)
		{
		case Locale.Atlantic:
			fore = AtlanticForegrounds;
			back = AtlanticBackgrounds;
			break;
		case Locale.Australia:
			fore = AustraliaForegrounds;
			back = AustraliaBackgrounds;
			break;
		case Locale.Oregon:
			fore = OregonForegrounds;
			back = OregonBackgrounds;
			break;

		default:
			fore = AtlanticForegrounds;
			back = AtlanticBackgrounds;
			break;
		}
		for(int i = 0 ; i < landScapeCount ; i++)
		{
			Landscape land = Instantiate(fore[Random.Range(0,fore.Length)]) as Landscape;
			Landscape land2 = Instantiate(back[Random.Range(0,back.Length)]) as Landscape;

			land.transform.parent = transform;
			land2.transform.parent = transform;
			// On the first pass both lists are empty, so each piece starts partly off the left
			// side, at x from -10 to -4.
			if(activeBackgroundLandscapes.Count == 0)
			{
				land.transform.localPosition = new Vector3(Random.Range(-10f,-4f),land.transform.localPosition.y,land.transform.localPosition.z);
				land2.transform.localPosition = new Vector3(Random.Range(-10f,-4f),land2.transform.localPosition.y,land2.transform.localPosition.z);
			}
			else
			{
				// Each new piece goes past the last one: x = last.x + last.scale.x + new.scale.x +
				// Pad. For example, -6 + 4 + 3 + 1 = 2.
				Landscape lastLand = activeForegroundLandscapes[activeForegroundLandscapes.Count-1];
				
				land.transform.localPosition = new Vector3(lastLand.transform.localPosition.x + lastLand.transform.localScale.x + land.transform.localScale.x + Pad,land.transform.localPosition.y,land.transform.localPosition.z);
				
				// Both lists grow together, so indexing the background list by the foreground
				// count picks its last piece.
				lastLand = activeBackgroundLandscapes[activeForegroundLandscapes.Count-1];
				land2.transform.localPosition = new Vector3(lastLand.transform.localPosition.x + lastLand.transform.localScale.x + land2.transform.localScale.x + Pad,land2.transform.localPosition.y,land2.transform.localPosition.z);
				
				
			}

			activeForegroundLandscapes.Add(land);
			activeBackgroundLandscapes.Add(land2);

			land.StartMoving(0.15f,this);
			land2.StartMoving(0.1f,this);
		}

		StartCoroutine(ObstacleLoop());
	}

	/// <summary>
	/// Every read gives a new random gap, so each placement gets its own spacing.
	/// </summary>
	float Pad{ get { return Random.Range(0.5f,2.5f);}}


	// Update is called once per frame
	void Update ()
	{
		// When unpaused, Speed rises 0.05 per second, so after one minute it goes from 6.5 to 9.5.
		Speed += speedIncreaseRate*Time.deltaTime * pauseRatio;


	}


	/// <summary>
	/// A piece that matches the current locale is moved to the end of its list and placed after the
	/// last piece. If that piece already ends before x = 8.5, it goes just past 8.5 instead. A
	/// piece from another locale is destroyed, and SpawnNewLandscape adds one new foreground and
	/// one new background.
	/// </summary>
	public void RecycleLandscape(Landscape landscape)
	{
		if(activeForegroundLandscapes.Contains(landscape))
		{
			activeForegroundLandscapes.Remove(landscape);
			if(landscape.locale == currentLocation)
			{
				// The piece was removed first, so lastLand is a different piece; this relies on
				// the list still holding at least one other entry.
				Landscape lastLand = activeForegroundLandscapes[activeForegroundLandscapes.Count-1];
				if( lastLand.transform.position.x + lastLand.transform.localScale.x > 8.5f)
				{
					activeForegroundLandscapes.Add(landscape);
					landscape.transform.position = new Vector3(lastLand.transform.position.x + lastLand.transform.localScale.x + landscape.transform.localScale.x + Pad,landscape.transform.position.y,landscape.transform.position.z);
				}
				else
				{
					activeForegroundLandscapes.Add(landscape);
					landscape.transform.position = new Vector3(8.5f + landscape.transform.localScale.x,landscape.transform.position.y,landscape.transform.position.z);
				}
			}
			else
			{
				Destroy(landscape.gameObject);
				SpawnNewLandscape();
			}			
		}
		else if(activeBackgroundLandscapes.Contains(landscape))
		{
			activeBackgroundLandscapes.Remove(landscape);
			if(landscape.locale == currentLocation)
			{
				Landscape lastLand = activeBackgroundLandscapes[activeBackgroundLandscapes.Count-1];
				if( lastLand.transform.position.x + lastLand.transform.localScale.x > 8.5f)
				{
					activeBackgroundLandscapes.Add(landscape);
					landscape.transform.position = new Vector3(lastLand.transform.position.x + lastLand.transform.localScale.x + landscape.transform.localScale.x + Pad,landscape.transform.position.y,landscape.transform.position.z);
				}
				else
				{
					activeBackgroundLandscapes.Add(landscape);
					landscape.transform.position = new Vector3(8.5f + landscape.transform.localScale.x,landscape.transform.position.y,landscape.transform.position.z);
				}
			}
			else
			{
				Destroy(landscape.gameObject);
				SpawnNewLandscape();
			}
		}
	}

	/// <summary>
	/// Creates one foreground and one background for the current locale and places each after the
	/// last piece in its list. Unlike Start, it uses world positions.
	/// </summary>
	void SpawnNewLandscape()
	{

		Landscape[] fore;
		Landscape[] back;
		
		switch (currentLocation)
		{
		case Locale.Atlantic:
			fore = AtlanticForegrounds;
			back = AtlanticBackgrounds;
			break;

		case Locale.Australia:
			fore = AustraliaForegrounds;
			back = AustraliaBackgrounds;
			break;
		case Locale.Oregon:
			fore = OregonForegrounds;
			back = OregonBackgrounds;
			break;
		default:
			fore = AtlanticForegrounds;
			back = AtlanticBackgrounds;
			break;
		}
		Landscape land = Instantiate(fore[Random.Range(0,fore.Length)]) as Landscape;
		Landscape land2 = Instantiate(back[Random.Range(0,back.Length)]) as Landscape;
		
		land.transform.parent = transform;
		land2.transform.parent = transform;
		if(activeBackgroundLandscapes.Count == 0)
		{
			land.transform.position = new Vector3(Random.Range(-10f,-4f),land.transform.position.y,land.transform.position.z);
			land2.transform.position = new Vector3(Random.Range(-10f,-4f),land2.transform.position.y,land2.transform.position.z);
		}
		else
		{
			Landscape lastLand = activeForegroundLandscapes[activeForegroundLandscapes.Count-1];
			
			land.transform.position = new Vector3(lastLand.transform.position.x + lastLand.transform.localScale.x + land.transform.localScale.x + Pad,land.transform.position.y,land.transform.position.z);
			
			lastLand = activeBackgroundLandscapes[activeBackgroundLandscapes.Count-1];
			land2.transform.position = new Vector3(lastLand.transform.position.x + lastLand.transform.localScale.x + land2.transform.localScale.x + Pad,land2.transform.position.y,land2.transform.position.z);
			
			
		}
		activeForegroundLandscapes.Add(land);
		activeBackgroundLandscapes.Add(land2);
		
		land.StartMoving(0.15f,this);
		land2.StartMoving(0.1f,this);

	}


	/// <summary>
	/// t counts the fraction of the current delay that has passed. Pausing sets pauseRatio to 0 and
	/// stalls the timer, and gameOver ends the loop.
	/// </summary>
	IEnumerator ObstacleLoop()
	{
		float t = 0f;
		while(!gameOver)
		{
			while(t < 1f)
			{
				// For example, with a 3-second delay at 60 frames per second, each frame adds
				// 1/180.
				t += pauseRatio*Time.deltaTime / curObstacleDelay;
				yield return 0;
			}
			if(!gameOver)
			{
				SpawnObstacle();
			}
			t = 0f;
			curObstacleDelay = Random.Range(minObstacleDelay,maxObstacleDelay);
			yield return 0;
		}
	}

	public void FreeObstacle(Obstacle obs)
	{
		activeObtacles.Remove(obs);
		pendingObstacles.Add(obs);
	}

	Obstacle lastObstacle;

	public Obstacle forceObstacle;

	/// <summary>
	/// If the last obstacle is still active, the next one goes 10 to 14 units past its right edge
	/// plus its padding, and never before x = 8.5. For example, last x = 5, scale 1, padding 2 and
	/// random 12 give dist = 20. A new obstacle with scale 1 and padding 2 then goes to x = 23.
	/// </summary>
	void SpawnObstacle()
	{
		float minDist = 10;
		float padding = 4;

		float dist = 8.5f;
		if(lastObstacle)
		{
			if(activeObtacles.Contains(lastObstacle))
			{
				dist = Mathf.Max(lastObstacle.transform.position.x + Mathf.Abs(lastObstacle.transform.localScale.x) + lastObstacle.padding + Random.Range(minDist,minDist + padding),8.5f);
			}
			else
			{
				dist = 8.5f;
			}
		}


		Obstacle obs = obstacleList[Random.Range(0,obstacleList.Length)];
		obs = pendingObstacles[Random.Range(0,pendingObstacles.Count)];
		pendingObstacles.Remove(obs);
		activeObtacles.Add(obs);

		// UnpackObstacle runs before the position is set, so the obstacle ends up at the computed
		// x.
		obs.UnpackObstacle();
		obs.transform.position = new Vector3(dist + Mathf.Abs(obs.transform.localScale.x) + obs.padding,obs.transform.position.y,obs.transform.position.z);
		lastObstacle = obs;
	}

	/// <summary>
	/// The gameOver check ensures scores are submitted and the slowdown starts only once per level;
	/// the flag also stops ObstacleLoop.
	/// </summary>
	public void Death()
	{
		if(gameOver)return;
		gameOver = true;
		ScoreTracker.instance.SubmitScores();
		StartCoroutine(DeathSlowdown());
	}

	/// <summary>
	/// Brings Speed linearly to zero over half a second. This uses raw deltaTime, so it runs even
	/// while the game is paused.
	/// </summary>
	IEnumerator DeathSlowdown()
	{
		
		float t = 0f;
		float timer = 0.5f;
		
		float start = Speed;
		float end = 0f;
		
		while(t < 1f)
		{
			t += Time.deltaTime/timer;
			Speed = Mathf.Lerp(start,end,t);
			yield return 0;
		}
	}
}
