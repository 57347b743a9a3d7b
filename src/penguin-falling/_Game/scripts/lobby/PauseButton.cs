/*
 * Toggles pause through LevelSpooler on click or the P key and swaps between the pause and play
 * icons; it does nothing once PlayerControls.GameOver is set.
 */
using UnityEngine;

public class PauseButton : LobbyButton {

	public Texture2D pauseIcon;
	public Texture2D playIcon;

	private bool pauseMode = true;

	void Update(){
		if (Input.GetKeyDown(KeyCode.P)) Act();
	}

	public override void Act(){
		if (!PlayerControls.GameOver){
			LevelSpooler.Pause();
			if (pauseMode){
				pauseMode = false;
				renderer.material.mainTexture = playIcon;
				renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			}
			else{
				pauseMode = true;
				renderer.material.mainTexture = pauseIcon;
				renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
			}
		}
	}
}
