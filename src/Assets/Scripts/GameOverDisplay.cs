using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drops the game over card, then slides in the score board and raises the score penguin, once per
/// scene.
/// </summary>
public class GameOverDisplay : MonoBehaviour
{

    /// <summary>
    /// Set in Start, so GameOver() must not be called before Start has run.
    /// </summary>
    public static GameOverDisplay display = null;
    /// <summary>
    /// Becomes true only after the score board has finished sliding in and the penguin sequence has
    /// been started.
    /// </summary>
    public static bool displayDone;

    public ReplayButton replay;			// score screen: button to return to the start
    public ScoreBoard details;			// penguins, jumps, seconds diving
    public ScorePenguin penguin;		// holding up score penguin
    public TextMesh deathCause;			// the funny reason for death when under pressure

    // private bool for starting display sequence
    private bool sequenceStarted;

    // during start create the list of silliness to be used by the score screen
    void Start()
    {
        display = this;
        displayDone = false;
        List<string> list = new List<string>();
        list.Add("Dysentery");
        list.Add("Ennui");
        list.Add("Snakebite");
        list.Add("Diphtheria");
        list.Add("Exposure");
        list.Add("Cholera");
        list.Add("Measles");
        list.Add("Typhoid");
        list.Add("Malaria");
        list.Add("Imaginitis");
        list.Add("Hilarity");
        list.Add("Jaundice");
        list.Add("Death");
        list.Add("Influenza");
        list.Add("Scurvy");
        list.Add("The Pox");
        list.Add("Ninjas");
        list.Add("Whalebite");
        list.Add("Squid Attack");
        list.Add("Sorrow");
        // The int overload of Random.Range excludes its max, so list.Count lets every entry,
        // including the last, be picked.
        deathCause.text = "You have died of " + list[Random.Range(0, list.Count)] + "!";
    }

    // keyboard shortcut to start the sequence
    void Update()
    {
        if (!sequenceStarted && Input.GetKeyDown(KeyCode.G))
        {
            sequenceStarted = true;
            StartCoroutine(Drop());
        }
    }

    // function or outside scripts to call to start sequence
    public static void GameOver()
    {
        display.GameOverStart();
    }
    public void GameOverStart()
    {
        // The same guard as in Update, so the key and GameOver never start two Drop coroutines.
        if (!sequenceStarted)
        {
            sequenceStarted = true;
            StartCoroutine(Drop());
        }
    }

    // drops the game over card down with a bounces and then does score sequence
    IEnumerator Drop()
    {
        AudioManager.manager.GameOver();
        Vector3 bottomPosition = new Vector3(0, 0, -5f);
        int numDrops = 1;
        float dropHeight = 10.5f;
        float percentBounce = 0.3f;
        float timer = 1.25f;
        float t = 0.0f;
        // Holds the card in place for 1.25 seconds before it starts falling.
        while (t < 1.0f)
        {
            t += Time.deltaTime / timer;
            yield return 0;
        }
        t = 0;
        timer = 0.75f;
        while (t < 1.0f)
        {
            t += Time.deltaTime / timer;
            // 1 - t*t starts at the full 10.5 height and speeds up on the way down, like a fall
            // under gravity.
            float ratio = 1.0f - t * t;
            transform.position = Vector3.Lerp(bottomPosition, bottomPosition + dropHeight * Vector3.up, ratio);
            yield return 0;
        }
        // Each bounce lasts 0.75 * 2 * 0.3 = 0.45 s and rises 10.5 * 0.3 = 3.15.
        timer *= 2;
        replay.ShowUp();
        for (int i = 0; i < numDrops; i++)
        {
            t = 0;
            timer *= percentBounce;
            dropHeight *= percentBounce;
            while (t < 1.0f)
            {
                t += Time.deltaTime / timer;
                // 4t - 4t² is 0 at both ends and peaks at 1 when t = 0.5, so the bounce tops out
                // at dropHeight.
                float ratio = 4f * t - 4f * t * t;
                transform.position = Vector3.Lerp(bottomPosition, bottomPosition + dropHeight * Vector3.up, ratio);
                yield return 0;
            }
        }
        timer = 0.7f;
        t = 0;
        Vector3 scoreBoardStart = new Vector3(12f, -2f, -1f);
        Vector3 scoreBoardEnd = new Vector3(1.5f, -1f, -1f);
        details.DisplayText();
        while (t < 1.0f)
        {
            t += Time.deltaTime / timer;
            // 3t - 2t² peaks at 1.125 when t = 0.75, so the board slides past its end point and
            // settles back onto it.
            float ratio = 3f * t - 2f * t * t;
            details.transform.localPosition = (1 - ratio) * scoreBoardStart + ratio * scoreBoardEnd;
            yield return 0;
        }
        penguin.DisplayScore();
        displayDone = true;
    }
}
