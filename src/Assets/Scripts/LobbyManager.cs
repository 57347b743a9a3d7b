/*
 * Runs the lobby scene's input and its two sliding panels. A mode field gates input. In Regular
 * mode a click or touch is raycast into the scene, and any LobbyButton it hits acts. In Scores or
 * Swarm mode, any click or touch slides the open panel back out instead. ShowScores and HideScores
 * are reached from LobbyButton through the static manager reference; they switch the mode and
 * start the slide.
 */
using UnityEngine;
using System.Collections;

public class LobbyManager : MonoBehaviour {
    private LobbyMode mode;
    public Transform scoreBox; //top right panel for scores
	/// <summary>
	/// Slid between x 15, off to the right, and x 0, the centre, by the two Swarm coroutines.
	/// </summary>
	public Transform swarmPopup;
    public TextMesh scoreValue; //textmesh for showcasing score
    /// <summary>
    /// LobbyButton reaches ShowScores through this, so a LobbyManager must exist in any scene with
    /// score buttons.
    /// </summary>
    public static LobbyManager manager; //singleton reference
    public bool LobbyOnClick; //click anywhere to back to Lobby

	void Awake()
	{
		// Assigned in Awake, before any Start or Update, so buttons can use it from their first
		// frame.
		manager = this;
        //Determine where scorebox should be placed
        scoreBox.position = new Vector3(14f, 0f, -5f);
	}

    void Start()
    {
		// The saved key marks that the popup was shown, so it appears only on an Android launch
		// that finds no such key.
		if (Application.platform == RuntimePlatform.Android && !PlayerPrefs.HasKey("SwarmPopup"))
		{
			PlayerPrefs.SetString("SwarmPopup", "ok");
			StartCoroutine(SwarmPopIn());
		}
    }
	
	IEnumerator SwarmPopIn()
	{
		mode = LobbyMode.Swarm;
		
		Vector3 startPos = new Vector3(15f, 0f, -5f);
		Vector3 endPos = new Vector3(0f, 0f, -5f);
		
		float timer = 1f;
		float t = 0f;
		// Stops early if a click has already switched the mode, leaving the panel where it was.
		while (t < 1f && mode == LobbyMode.Swarm){
			// With timer 1, t goes from 0 to 1 over about one second.
			t += Time.deltaTime / timer;
			swarmPopup.position = Vector3.Lerp(startPos, endPos, t);
			yield return 0;
		}
	}
	
	IEnumerator SwarmPopOut()
	{
		mode = LobbyMode.Regular;
		
		Vector3 startPos = new Vector3(0f, 0f, -5f);
		Vector3 endPos = new Vector3(15f, 0f, -5f);
		
		float timer = 1f;
		float t = 0f;
		while (t < 1f){
			t += Time.deltaTime / timer;
			swarmPopup.position = Vector3.Lerp(startPos, endPos, t);
			yield return 0;
		}
	}

    void Update()
    {
        //Handle Checking for level buttons
        if (mode == LobbyMode.Regular)
        {
            //If clicking within game, we check for the various buttons
            if (Application.isEditor || Application.platform == RuntimePlatform.OSXPlayer
                    || Application.platform == RuntimePlatform.WindowsPlayer)
            {
                if (Input.GetMouseButtonDown(0)){
					// With LobbyOnClick set, any click reloads the lobby; the raycast below still
					// runs in the same frame.
					if (LobbyOnClick){
						Application.LoadLevel("Lobby");
					}
					
                    RaycastHit hit;
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    // Only the nearest collider hit is checked, and an object without a
                    // LobbyButton does nothing.
                    if (Physics.Raycast(ray, out hit))
                    {
                        //Load the tapped button
                        LobbyButton button = hit.collider.GetComponent<LobbyButton>();
                        if (button) { button.Act(); }
                    }
                }
            }
            else if (Application.platform == RuntimePlatform.Android
                || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                //Handle some multitouchs
                for (int i = 0; i < Input.touches.Length; i++)
                {
                    Touch touch = Input.touches[i];
                    // Each touch that begins this frame is handled on its own, so two taps in one
                    // frame can trigger two buttons.
                    if (touch.phase == TouchPhase.Began)
                    {
						if (LobbyOnClick){
							Application.LoadLevel("Lobby");
						}
						
                        RaycastHit hit;
                        Ray ray = Camera.main.ScreenPointToRay(touch.position);
                        if (Physics.Raycast(ray, out hit))
                        {
                            LobbyButton button = hit.collider.GetComponent<LobbyButton>();
                            if (button) { button.Act(); }
                        }
                    }
                }
            }
        }
		//If we are not in lobby mode, we click anywhere to go back
		else{
			// One flag gathers every click or new touch, so several touches in one frame close the
			// panel only once.
			bool hasClicked = false;
			
            if (Application.isEditor || Application.platform == RuntimePlatform.OSXPlayer
                    || Application.platform == RuntimePlatform.WindowsPlayer)
            {
                if (Input.GetMouseButtonDown(0)){
					hasClicked = true;
                }
            }
            else if (Application.platform == RuntimePlatform.Android
                || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                //Handle some multitouchs
                for (int i = 0; i < Input.touches.Length; i++)
                {
                    Touch touch = Input.touches[i];
                    if (touch.phase == TouchPhase.Began)
                    {
						hasClicked = true;
                    }
                }
            }
			
			//Flag to return
			if (hasClicked){
				// Each open panel has its own way back, and both set the mode to Regular.
				if (mode == LobbyMode.Scores){
					HideScores();
				}
				else if (mode == LobbyMode.Swarm){
					StartCoroutine(SwarmPopOut());
				}
			}
		}
		
		//Back button
		if (Application.platform == RuntimePlatform.Android){
			// Checked in every mode, so the Android back key quits even while a panel is open.
			if (Input.GetKeyDown(KeyCode.Escape)){
				Application.Quit();
			}
		}
    }

    public void ShowScores()
    {
        mode = LobbyMode.Scores;
        // The mode is set before the coroutine starts so that its loop condition holds from the
        // first step.
        StartCoroutine(ZoomInScores());
    }

    public void HideScores()
    {
        mode = LobbyMode.Regular;
        // Setting Regular stops a ZoomInScores loop that is still running, so the two slides never
        // move the box at once.
        StartCoroutine(ZoomOutScores());
    }

    /// <summary>
    /// Fills the panel with the local score, rounded and formatted with "N0" group separators
    /// (12345.6 becomes "12,346" in an English culture), then slides the panel to the centre.
    /// </summary>
    IEnumerator ZoomInScores()
    {
        //Grab the user's local score
        scoreValue.text = Mathf.RoundToInt(ScoreServer.GetLocalScore()).ToString("N0");

        Vector3 startPos = scoreBox.position;
        Vector3 endPos = new Vector3(0f, 0f, -5f);
        float speed = 15f; //Units reached per 1s
        // The duration comes from the distance, so the speed stays at 15 units per second. From
        // the parked x of 14 the slide takes 14 / 15 s, about 0.93 s; from halfway it takes half
        // that.
        float timer = Vector3.Distance(startPos, endPos) / speed;

        float t = 0f;
        // Ends when the box arrives or when the mode leaves Scores.
        while (t < 1f && mode == LobbyMode.Scores)
        {
            t += Time.deltaTime / timer;
            scoreBox.position = Vector3.Lerp(startPos, endPos, t);
            yield return 0;
        }
    }

    IEnumerator ZoomOutScores()
    {
        Vector3 startPos = scoreBox.position;
        // Returns to the parked x that Awake set.
        Vector3 endPos = new Vector3(14f, 0f, -5f);
        float speed = 15f; //Units reached per 1s
        float timer = Vector3.Distance(startPos, endPos) / speed;

        float t = 0f;
        while (t < 1f && mode == LobbyMode.Regular)
        {
            t += Time.deltaTime / timer;
            scoreBox.position = Vector3.Lerp(startPos, endPos, t);
            yield return 0;
        }
    }
}
