/*
 * Shows a two-image controls screen: the first click or touch swaps to the second image, and the
 * next one loads the lobby scene.
 */
using UnityEngine;

public class ControlsManager : MonoBehaviour 
{
	public Texture2D controls1;
	public Texture2D controls2;
	public Renderer controlsPanel;
	/// <summary>
	/// Counts from 1; NextSlide compares it with 2 to decide whether to leave.
	/// </summary>
	private int slide = 1;
	
	void Awake()
	{
		controlsPanel.material.mainTexture = controls1;
	}
	
	void Update ()
	{
		if (Application.isEditor || Application.platform == RuntimePlatform.OSXPlayer
					|| Application.platform == RuntimePlatform.WindowsPlayer){
			if (Input.GetMouseButtonDown(0)){
				NextSlide();
			}
		}
		else if (Application.platform == RuntimePlatform.Android
					|| Application.platform == RuntimePlatform.IPhonePlayer) {
			// Every touch that begins this frame advances once, so two fingers landing together
			// pass both slides and load the lobby.
			for (int i = 0; i < Input.touches.Length; i++){
				Touch touch = Input.touches[i];
				if (touch.phase == TouchPhase.Began){
					NextSlide();
				}
			}
		}
	}
	
	void NextSlide()
	{
		if (slide == 2){
			Application.LoadLevel("Lobby");
		}
		slide++;
		controlsPanel.material.mainTexture = controls2;
	}
}
