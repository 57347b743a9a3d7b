/*
 * A tappable lobby button. LobbyManager's raycast invokes Act, which loads a scene, returns to the
 * lobby, quits or opens a leaderboard, depending on the button's type.
 */
using UnityEngine;

public class LobbyButton : MonoBehaviour {
    public ButtonType buttonType;
    public string levelToLoad = "Lobby";

    public virtual void Act()
    {
        if (buttonType == ButtonType.LoadLevel)
        {
            Application.LoadLevel(levelToLoad);
        }
        else if (buttonType == ButtonType.Back)
        {
            Application.LoadLevel("Lobby");
        }
        else if (buttonType == ButtonType.Quit)
        {
            Application.Quit();
        }
        else if (buttonType == ButtonType.Scores)
        {
            // iPhone uses the platform Social UI, Android uses Swarm only when logged in, and
            // every other case falls back to the in-scene score panel.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Social.ShowLeaderboardUI();
            }
            else if (Application.platform == RuntimePlatform.Android && Swarm.isLoggedIn())
            {
                Swarm.showLeaderboards();
            }
            else
            {
                LobbyManager.manager.ShowScores();
            }
        }
    }
}
