/*
 * Opens the Swarm dashboard on iPhone and initializes Swarm first if needed; on other platforms
 * the button deactivates itself in Awake.
 */
using UnityEngine;

public class SwarmButton : LobbyButton {

	public void Awake () {
		if (Application.platform != RuntimePlatform.IPhonePlayer)
			gameObject.SetActive(false);
		else if (Swarm.isEnabled())
			Swarm.init (0, "YOUR_SWARM_APP_KEY");
	}

	public override void Act(){
		if (Swarm.isInitialized()){
			Swarm.showDashboard();		
		}
		else{
			Swarm.init (0, "YOUR_SWARM_APP_KEY");
			Swarm.showDashboard();
		}
	}
}
