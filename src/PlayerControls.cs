/*
 * Drives the whale and its towed wagon from touch, mouse or keyboard through a mode machine of
 * swimming, jumping, falling, diving, surfacing and dying. Update reads input and mode each frame,
 * and coroutines move the two gimbal transforms along jump arcs, dive tracking and the surfacing
 * return. Each new action increments curInstruction; the jump coroutines capture its value and
 * stop at their next check once it changes, which is how a dive or death cancels a jump. Air
 * drains only underwater and refills at the surface. Drowning or a collision starts the death
 * sequence, after which a click loads the Lobby scene.
 */
using UnityEngine;
using System.Collections;

public class PlayerControls : MonoBehaviour {

	public GameObject landSplash;

	public Wagon wagon;

	public Whale whale;
	public Transform whaleGimble;
	public Transform wagonGimble;
	/// <summary>
	/// Home positions captured in Awake; every jump, level-out and surfacing motion is expressed
	/// relative to these, so the gimbals must start in their resting places.
	/// </summary>
	private Vector3 whalePosition;
	private Vector3 wagonPosition;
	/// <summary>
	/// The wagon rests tilted 10 degrees, the same angle its jump ends on, so surfacing and jumping
	/// leave it at one consistent pose.
	/// </summary>
	private Quaternion wagonBase;
	private Quaternion whaleBase;

	/// <summary>
	/// Seconds of air left, drained by PauseRatio-scaled time only while diving or surfacing, so
	/// maxAir 6.75 allows 6.75 unpaused seconds under water.
	/// </summary>
	private float curAir;
	private AirGauge airGauge;

	public Transform plumeTarget;
	public GameObject airPlume;
	
	// Properties of movement
	private PlayerMoveMode currentMode = PlayerMoveMode.Swimming;
	private float baseSpeed = 6.5f;
	private float maxAir = 6.75f;
	
	// Private variable to keep track of coroutine state
	private int curInstruction = 1;
	/// <summary>
	/// The single touch finger being followed, or -1 for none, in which case the dive code falls
	/// back to the mouse.
	/// </summary>
	private int curFingerID = -1;
	/// <summary>
	/// World-space Y dividing the screen: a press above it means jump, a press at or below it means
	/// dive to that depth.
	/// </summary>
	private float behaviorCutoff = -0.5f;
	/// <summary>
	/// Set by Dive and consumed by AirTrackingOff, so the plume and air report happen once per dive
	/// rather than every swimming frame.
	/// </summary>
	private bool newDive;

	// These variables define the behavior of jumps
	private Vector3 whaleJumpVector = new Vector3(0f, 4f, 0f);
	private float jumpTimerWhale = 0.9f;
	private float fallTimerWhale = 1f;
	private float levelTimerWhale = 0.15f;

	private Vector3 wagonJumpVector = new Vector3(-0.25f, 3.5f, 0f);
	private float delay = 0.25f;
	private float jumpTimerWagon = 0.75f;
	private float fallTimerWagon = 0.8f;
	private float levelTimerWagon = 0.15f;

	// These variables define the behavior of dives and surfacing
	public static bool GameOver = false;
	private bool deathCycleComplete = false;
	private float whaleDiveSpeed = 2.25f;
	private float wagonDiveSpeed = 2.25f;
	private float surfacingSpeed = 3f;
	private float wagonHeightOffset = 0.65f;

	public GameObject wagonExplosion;

    public static PlayerControls player = null;

    void Awake() {
		GameOver = false;
        player = this;
		curAir = maxAir;
		whalePosition = whaleGimble.position;
		wagonPosition = wagonGimble.position;
		wagonBase = Quaternion.Euler(0f, 0f, 10f);
		whaleBase = Quaternion.Euler(0f, 0f, 0f);
    }
	
	void Start () {
		airGauge = AirGauge.gauge;
	}
	
	void Update () {
		// click is only used to restart after death: any touch beginning this frame, or a fresh
		// mouse or Space press.
		bool click = false;

		for (int i = 0; i < Input.touches.Length; i++) {

			Touch touch = Input.touches[i];
		
				if (touch.phase == TouchPhase.Began) {
					click = true;
				}

				// Adopt the first finger that begins while none is tracked; other fingers are
				// ignored until this one lifts.
				if (curFingerID == -1) {
					if (touch.phase == TouchPhase.Began) {
						curFingerID = touch.fingerId;
					}
				} else if (touch.fingerId == curFingerID) {
					if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
						// Release finger
						curFingerID = -1;
					}
				}
		}

		if (click == false) {

			if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space)) {
				click = true;
			}
		}
		
		
		// (A) If the whale is in swimming mode, check for inputs to either jump or dive
		if (currentMode == PlayerMoveMode.Swimming) {
			// Both checks run in the same frame; if a dive also registers, Dive bumps
			// curInstruction after Jump and the whale's jump coroutine stops at its first check.
			if (CheckJump() == true) {
				Jump();
			} 
			
			if (CheckDive() == true) {
				Dive();
			} else {
				// Every swimming frame without a dive hides the gauge and refills the air.
				AirTrackingOff();
			}
		}


		// (B) While jumping or falling, nothing else is tracked this frame
		else if (currentMode == PlayerMoveMode.Jumping || currentMode == PlayerMoveMode.Falling) {
			// Returning here also skips the time tallies at the end of Update, so airborne frames
			// are not counted.
			return;
		}


		// (C) Behaviors related to depth and air
		else if (currentMode == PlayerMoveMode.Diving || currentMode == PlayerMoveMode.Surfacing) {

			curAir -= LevelSpooler.PauseRatio * Time.deltaTime;
			AirTracking();

			// If the player is diving, but currently surfacing, then let them switch back
			if (currentMode == PlayerMoveMode.Surfacing) {
				// Dive bumps curInstruction and sets Diving, which ends the old DiveLoop's
				// surfacing loop before it lands the wagon.
				if (CheckDive() == true) {
					Dive();
				}
			}
		}
		
		// (D) If the whale has died, wait for input to make a new click to respawn
		else {
			// A restart click is accepted once either the death arc or the game-over display has
			// finished.
			if (deathCycleComplete || GameOverDisplay.displayDone) {
				if (click) {
					Application.LoadLevel("Lobby");
				}
			}
		}

		if (currentMode == PlayerMoveMode.Diving || currentMode == PlayerMoveMode.Surfacing) {
			TheRussianJudge.PlusDive(LevelSpooler.PauseRatio * Time.deltaTime);
		}
		
		if (currentMode != PlayerMoveMode.Dying) {
			TheRussianJudge.PlusTime(LevelSpooler.PauseRatio * Time.deltaTime);
		}
	}


	/// <summary>
	/// Reports curAir to TheRussianJudge before resetting it, so the report carries the air left at
	/// the end of the dive; the plume is parented to the whale so it travels with it.
	/// </summary>
	void AirTrackingOff() {
		airGauge.Hide();
		
		if (newDive) {
			newDive = false;

			GameObject plume = (GameObject)Instantiate(airPlume, plumeTarget.position, plumeTarget.rotation);
			plume.transform.parent = whale.transform;

			TheRussianJudge.ComeUpForAir(curAir);
		}
		curAir = maxAir;
	}

	void AirTracking() {
		airGauge.SetAirLevel(curAir, maxAir);

		// Die ignores repeat calls, so later frames with negative air cannot kill twice, although
		// DrownSound is called again each time.
		if (curAir < 0) {
			AudioManager.manager.DrownSound();
			Die();
		}
	}

	bool CheckJump() {
		// Space counts while held, Up arrow only on the frame it is pressed; touch needs the
		// tracked finger still down above the cutoff.
		if (Input.GetKey(KeyCode.Space) || Input.GetKeyDown(KeyCode.UpArrow)) {
			return true;
		}
		
		for (int i = 0; i < Input.touches.Length; i++) {
			
			Touch touch = Input.touches[i];
			
			if (touch.fingerId == curFingerID) {
				if ( (touch.phase != TouchPhase.Ended) && (touch.phase != TouchPhase.Canceled) ) {
					if (Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 0f)).y > behaviorCutoff) {
						return true;
					}
				}
			}
		}
		
		return false;
	}


	void Jump() {

		// Invalidates coroutines from any earlier action before the two jump coroutines start.
		curInstruction++;
		currentMode = PlayerMoveMode.Jumping;
		StartCoroutine(JumpWhale());
		StartCoroutine(JumpWagon());
	}
	
	/// <summary>
	/// Three phases: an ease-out rise to the peak, an ease-in fall, then a shallow dip and
	/// recovery. Each phase breaks early if curInstruction changes.
	/// </summary>
	IEnumerator JumpWhale() {

		TheRussianJudge.PlusJump();
		AudioManager.manager.Jump();

		int instruction = curInstruction;
		
		float jumpProgress = 0f;
		
		whale.Jump();

		while (jumpProgress < 1f) {
			if (curInstruction != instruction) {
				break;
			}
			
			// Progress per frame is scaled by level speed over baseSpeed; at speed 6.5 and no
			// pause the rise takes 0.9 s, at speed 13 it takes 0.45 s.
			jumpProgress += (LevelSpooler.Speed / baseSpeed) * LevelSpooler.PauseRatio * Time.deltaTime / jumpTimerWhale;
			
			// 2p - p squared rises fast and eases to 1 at p = 1; p = 0.5 gives 0.75 of the 4-unit
			// peak.
			float jumpOffset = (2 * jumpProgress) - (1 * jumpProgress * jumpProgress);
			whaleGimble.position = whalePosition + jumpOffset * whaleJumpVector;
			whaleGimble.rotation = Quaternion.Euler(0f, 0f, Mathf.Lerp(30f, 0f, jumpProgress));
			
			yield return 0;
		}
		
		
		// Spin the whale so it's flipping now
		whale.Apex();
		// Only a still-current jump may set Falling, so a death that happened mid-jump keeps its
		// Dying mode.
		if (curInstruction == instruction) {
			currentMode = PlayerMoveMode.Falling;
		}


		float fallProgress = 0f;
		
		
		while (fallProgress < 1f) {
			if (curInstruction != instruction) {
				break;
			}
			
			
			fallProgress += (LevelSpooler.Speed / baseSpeed) * LevelSpooler.PauseRatio * Time.deltaTime / fallTimerWhale;
			
			// 1 - p squared lingers near the peak and then accelerates down; p = 0.5 gives 0.75, p
			// = 1 gives the water line.
			float jumpOffset = 1 - (fallProgress * fallProgress);
			
			whaleGimble.position = whalePosition + jumpOffset * whaleJumpVector;
			whaleGimble.rotation = Quaternion.Euler(0f, 0f, Mathf.Lerp(0f, -40f, fallProgress));
			
			yield return 0;
		}
		
		
		if (curInstruction == instruction) {
			Instantiate(landSplash, whalePosition + new Vector3(0.5f, 0f, -3f), landSplash.transform.rotation);
			AudioManager.manager.Splash();

			whale.Swim();
		}
		
		
		// A dive held at the moment of landing starts immediately; its curInstruction bump makes
		// the level-out loop below break on its first pass.
		if (curInstruction == instruction && CheckDive() == true) {
			currentMode = PlayerMoveMode.Swimming;
			Dive();
		}
		
		float levelProgress = 0;
		
		while (levelProgress < 1f) {
			if (curInstruction != instruction) {
				break;
			}
			
			levelProgress += (LevelSpooler.Speed / baseSpeed) * LevelSpooler.PauseRatio * Time.deltaTime / levelTimerWhale;
			
			// 4p squared - 4p dips to -1 at p = 0.5, and with the 0.05 factor this sinks the whale
			// 0.2 units below its home before it returns.
			float levelOffset = 4 * levelProgress * levelProgress - 4 * levelProgress;
			
			whaleGimble.position = whalePosition + 0.05f * levelOffset * whaleJumpVector;
			whaleGimble.rotation = Quaternion.Euler(0f, 0f, Mathf.Lerp(-40f, 0f, levelProgress));
			
			yield return 0;
		}
		
		
		// Progress can overshoot 1 on the last step, so the position is snapped home exactly.
		if (curInstruction == instruction) {
			currentMode = PlayerMoveMode.Swimming;
			whaleGimble.position = whalePosition;
		}
	}

	IEnumerator JumpWagon() {
		
		// The wagon first tilts from 10 to 30 degrees over the 0.25 s delay, so it leaves the
		// water after the whale; its instruction token is captured only after this tilt.
		float t = 0f;
		
		while (t < 1f) {
			t += (LevelSpooler.Speed / baseSpeed) * LevelSpooler.PauseRatio * Time.deltaTime / delay;
			
			wagonGimble.rotation = Quaternion.Euler(0f, 0f, Mathf.Lerp(10f, 30f, t));
			
			yield return 0;
		}
		
		
		int instruction = curInstruction;
		
		float jumpProgress = 0f;
		
		wagon.Jump();

		while (jumpProgress < 1f) {
			if (curInstruction != instruction) {
				break;
			}
			
			jumpProgress += (LevelSpooler.Speed / baseSpeed) * LevelSpooler.PauseRatio * Time.deltaTime / jumpTimerWagon;
			
			float jumpOffset = (2 * jumpProgress) - (1 * jumpProgress * jumpProgress);
			
			wagonGimble.position = wagonPosition + jumpOffset * wagonJumpVector;
			
			wagonGimble.rotation = Quaternion.Euler(0f, 0f, Mathf.Lerp(30f, 0f, jumpProgress));
			
			yield return 0;
		}
		
		
		float fallProgress = 0f;
		
		
		while (fallProgress < 1f) {
			if (curInstruction != instruction) {
				break;
			}
			
			fallProgress += (LevelSpooler.Speed / baseSpeed) * LevelSpooler.PauseRatio * Time.deltaTime / fallTimerWagon;
			
			float jumpOffset = 1 - (fallProgress * fallProgress);

			wagonGimble.position = wagonPosition + jumpOffset * wagonJumpVector;
			wagonGimble.rotation = Quaternion.Euler(0f, 0f, Mathf.Lerp(0f, -40f, fallProgress));
			
			yield return 0;
		}
		
		
		float levelProgress = 0;
		
		while (levelProgress < 1f) {
			if (curInstruction != instruction) {
				break;
			}
			
			levelProgress += (LevelSpooler.Speed / baseSpeed) * LevelSpooler.PauseRatio * Time.deltaTime / levelTimerWagon;
			
			float levelOffset = 4 * levelProgress * levelProgress - 4 * levelProgress;
			
			wagonGimble.position = wagonPosition + 0.05f * levelOffset * wagonJumpVector;
			// Ends on 10 degrees, the wagon's resting tilt held in wagonBase.
			wagonGimble.rotation = Quaternion.Euler(0f, 0f, Mathf.Lerp(-40f, 10f, levelProgress));
			
			yield return 0;
		}
		
		
		if (curInstruction == instruction) {
			Instantiate(landSplash, wagonPosition + new Vector3(0, -1f, -3f), landSplash.transform.rotation);
			wagon.Land();
		}

		// Only return if the player was NOT killed
		if (currentMode != PlayerMoveMode.Dying) {
			wagonGimble.position = wagonPosition;
		}
	}

	bool CheckDive() {

		bool downPress = false;

		// In the editor and desktop players only the mouse is read: the left button held below the
		// cutoff means dive, and touches are never examined.
		if (Application.isEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer) {
			if (Input.GetMouseButton(0) == true) {
				if (Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f)).y > behaviorCutoff) {
					downPress = false;
				} else {
					downPress = true;
				}
			}

			return downPress;
		}

		// On other platforms the tracked finger's state decides; a finger that has ended or been
		// cancelled counts as released.
		for (int i = 0; i < Input.touches.Length; i++) {
		
			Touch touch = Input.touches[i];
			
			// Make sure we're looking at the finger associated with this player
			if (touch.fingerId == curFingerID) {
				
				// Check if finger has been lifted
				if ((touch.phase == TouchPhase.Ended) || (touch.phase == TouchPhase.Canceled)) {
					downPress = false;
					continue;
				}
				
				// If Y position is greater than cutoff value
				if (Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 0f)).y > behaviorCutoff) {
					downPress = false;
				} else {
					downPress = true;
				}
			}
		}
		
		return downPress;
	}

	void Dive() {
		// Increments curInstruction so any jump coroutine still running stops; newDive makes the
		// next surfacing release a plume.
		curInstruction++;
		currentMode = PlayerMoveMode.Diving;
		newDive = true;
		StartCoroutine(DiveLoop());
		wagon.Dive();
	}

	IEnumerator DiveLoop() {

		float wobbleOffset = 0f;
		
		// Tracks the finger or mouse depth while the press lasts; releasing it, or any change of
		// mode, ends the loop.
		while (currentMode == PlayerMoveMode.Diving && CheckDive() == true) {
			float targetY = 0;
			
			// No tracked finger means mouse input, so the mouse position sets the target.
			if (curFingerID == -1) {
				targetY = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f)).y;
			} else {
				for (int i = 0; i < Input.touches.Length; i++) {
					if (Input.touches[i].fingerId == curFingerID) {
						
						Touch touch = Input.touches[i];
						targetY = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 0f)).y;
					}
				}
			}
		
			// Clamp Y value between minimum and maximum depth
			targetY = Mathf.Clamp(targetY, -4f, -0.5f);


			// At baseSpeed the whale moves 2.25 units per second toward the target, faster or
			// slower with level speed.
			float whaleMoveThisFrame = whaleDiveSpeed * (LevelSpooler.Speed / baseSpeed) * LevelSpooler.PauseRatio * Time.deltaTime;
			
			// Snapping when within one step keeps the whale from overshooting and jittering around
			// the target.
			if (Mathf.Abs(whaleGimble.position.y - targetY) < whaleMoveThisFrame) {
				
				// Just set the value to targetY and be done with it
				whaleGimble.position = new Vector3(whaleGimble.position.x, targetY, whaleGimble.position.z);
				
			} else if (whaleGimble.position.y < targetY) {
				
				// Move the whale UP
				whaleGimble.position = new Vector3(whaleGimble.position.x, whaleGimble.position.y + whaleMoveThisFrame, whaleGimble.position.z);
				
				
			} else {
				
				// Move the whale DOWN
				whaleGimble.position = new Vector3(whaleGimble.position.x, whaleGimble.position.y - whaleMoveThisFrame, whaleGimble.position.z);
				
				
			}
			
			float maxDiveAngle = 25f;
			float diveScale = 1f;
			
			float diveMagnitude = Mathf.Abs(whaleGimble.position.y - targetY);
			
			// The tilt grows with the remaining distance and Lerp clamps at 1, so 0.4 units left
			// gives 10 degrees and 1 unit or more gives the full 25.
			float diveAngle = Mathf.Lerp(0f, maxDiveAngle, diveMagnitude / diveScale);
			
			float diveAngleSpeed = 5f;
			
			if (whaleGimble.position.y > targetY) {
				diveAngle *= -1f;
			}
			
			// Lerping the rotation by 5 times scaled deltaTime smooths the turn instead of
			// snapping to the new angle.
			whaleGimble.rotation = Quaternion.Lerp(whaleGimble.rotation, Quaternion.Euler(0f, 0f, diveAngle), diveAngleSpeed * (LevelSpooler.Speed / baseSpeed) * LevelSpooler.PauseRatio * Time.deltaTime);
			
			
			// Tweak the target depth to adjust for wagon bounce height
			targetY += wagonHeightOffset;
			
			float wagonMoveThisFrame = wagonDiveSpeed * (LevelSpooler.Speed / baseSpeed) * LevelSpooler.PauseRatio * Time.deltaTime;
			
			if (Mathf.Abs(wagonGimble.position.y - targetY) < wagonMoveThisFrame) {
				
				// Just set the value to targetY and be done with it
				wagonGimble.position = new Vector3(wagonGimble.position.x, targetY, wagonGimble.position.z);
				
			} else if (wagonGimble.position.y < targetY) {
				
				// Move the wagon UP
				wagonGimble.position = new Vector3(wagonGimble.position.x, wagonGimble.position.y + wagonMoveThisFrame, wagonGimble.position.z);
				
				
			} else {
				
				// Move the wagon DOWN
				wagonGimble.position = new Vector3(wagonGimble.position.x, wagonGimble.position.y - wagonMoveThisFrame, wagonGimble.position.z);
				
				
			}
			
			
			float wagonWobble = 15f;
			float wobbleSpeed = Mathf.PI * 2f;
			
			// With wobbleSpeed 2 pi, the wagon sways through one full plus-and-minus 15-degree
			// cycle per second at base speed.
			wobbleOffset += (LevelSpooler.Speed / baseSpeed) * LevelSpooler.PauseRatio * Time.deltaTime;
			
			wagonGimble.rotation = Quaternion.Lerp(wagonGimble.rotation, Quaternion.Euler(0f, 0f, wagonWobble * Mathf.Sin(wobbleSpeed * wobbleOffset)), (LevelSpooler.Speed / baseSpeed) * LevelSpooler.PauseRatio * Time.deltaTime);
			
			yield return 0;
		}
		
		
		// Surfacing happens only when the loop ended because the press was released while still
		// Diving, not because death or another action changed the mode.
		if (currentMode == PlayerMoveMode.Diving) {
			
			currentMode = PlayerMoveMode.Surfacing;
			
			// Duration is distance over 3, so the return moves at 3 units per second at base
			// speed; 3 units deep takes 1 s.
			float timer = Vector3.Distance(whaleGimble.transform.position, whalePosition) / surfacingSpeed;
			float t = 0f;
			
			Vector3 startWhalePosition = whaleGimble.position;
			Vector3 startWagonPosition = wagonGimble.position;
			
			Quaternion startWhaleRotation = whaleGimble.localRotation;
			Quaternion startWagonRotation = wagonGimble.localRotation;
			
			
			// A new dive or death changes the mode and abandons the return midway.
			while (t < 1f && currentMode == PlayerMoveMode.Surfacing) {
				
				t += (LevelSpooler.Speed / baseSpeed) * LevelSpooler.PauseRatio * Time.deltaTime / timer;
				
				whaleGimble.position = Vector3.Lerp(startWhalePosition, whalePosition, t);
				wagonGimble.position = Vector3.Lerp(startWagonPosition, wagonPosition, t);
				
				
				wagonGimble.localRotation = Quaternion.Lerp(startWagonRotation, wagonBase, t);
				whaleGimble.localRotation = Quaternion.Lerp(startWhaleRotation, whaleBase, t);
				
				yield return 0;
			}
			
			
			// Only an uninterrupted return lands the wagon and restores swimming.
			if (currentMode == PlayerMoveMode.Surfacing) {
				wagon.Land();
				currentMode = PlayerMoveMode.Swimming;
			}
			
		}
	}

	private void Die() {
		// The guard makes death happen once even if drowning and collisions both report it.
		if (currentMode == PlayerMoveMode.Dying) {
			return;
		}


		GameOver = true;
		currentMode = PlayerMoveMode.Dying;
		// Bumping curInstruction stops any jump coroutine, and the Dying mode ends DiveLoop
		// through its mode checks.
		curInstruction++;
		
		airGauge.Hide();
		GameOverDisplay.GameOver();
		
		whale.Die();


		LevelSpooler.spooler.Death();
		StartCoroutine(NewDeathCycle());
	}

	/// <summary>
	/// Entry point for collisions: plays the matching sound, explodes a hit mine, records how death
	/// came about, blows up the wagon when it was struck, then runs the common death path.
	/// </summary>
	public void Die(Obstacle hitObstacle, bool wagonHit) {
		if (currentMode == PlayerMoveMode.Dying) {
			return;
		}

		if (hitObstacle.IsMine()) {
			AudioManager.manager.MineHit();
			hitObstacle.GetComponent<Mine>().Explode();

			// A mine hit while Falling is recorded as Landing.Stuck; any other mode records
			// Landing.AlmostStuck.
			if (currentMode == PlayerMoveMode.Falling) {
				TheRussianJudge.DeathMethod(Landing.Stuck);
			} else {
				TheRussianJudge.DeathMethod(Landing.AlmostStuck);
			}

		} else {
			AudioManager.manager.ObstacleHit();
		}

		if (wagonHit) {
			AudioManager.manager.MineHit();
			Instantiate(wagonExplosion, wagon.transform.position, Quaternion.identity);
			Destroy(wagon.gameObject);
		}


		Die();
	}

	private void NewDeath() {
		StartCoroutine(NewDeathCycle());
	}

	private IEnumerator NewDeathCycle() {
		currentMode = PlayerMoveMode.Dying;

		// Whale and wagon both rise 4 units with an ease-out, then fall to Y -8; the wagon takes
		// the whale's Z so both move in the same depth plane.
		Vector3 curWhalePosition = whaleGimble.position;
		Vector3 peakWhalePosition = whaleGimble.position + new Vector3(0f, 4f, 0f);
		Vector3 endWhalePosition = new Vector3(whaleGimble.position.x, -8f, whaleGimble.position.z);

		Vector3 curWagonPosition = new Vector3(wagonGimble.position.x, wagonGimble.position.y, whaleGimble.position.z);
		Vector3 peakWagonPosition = new Vector3(wagonGimble.position.x, wagonGimble.position.y, whaleGimble.position.z) + new Vector3(0f, 4f, 0f);
		Vector3 endWagonPosition = new Vector3(wagonGimble.position.x, -8f, whaleGimble.position.z);

		float timer = 0.5f;
		float t = 0f;

		while (t < 1f) {

			
			// Uses plain deltaTime, unscaled by PauseRatio or level speed, so the arc runs on game
			// time regardless of those.
			t += Time.deltaTime / timer;

			float ratio = 2 * t - t * t;

			whaleGimble.position = Vector3.Lerp(curWhalePosition, peakWhalePosition, ratio);
			wagonGimble.position = Vector3.Lerp(curWagonPosition, peakWagonPosition, ratio);
			

			yield return 0;
		}


		// Fall duration is the drop over 8; a whale starting at Y 0 peaks at 4 and falls 12 units
		// in 1.5 s.
		timer = (peakWhalePosition.y - endWhalePosition.y) / 8f;
		t = 0f;

		while (t < 1f) {
			
			
			t += Time.deltaTime / timer;
			
			// 1 - t squared starts at the peak and speeds up toward the end point, like a fall.
			float ratio = 1 - t * t;
			
			whaleGimble.position = Vector3.Lerp(endWhalePosition, peakWhalePosition, ratio);
			wagonGimble.position = Vector3.Lerp(endWagonPosition, peakWagonPosition, ratio);
			
			
			yield return 0;
		}

		// Lets Update accept a restart click.
		deathCycleComplete = true;
	}
}
