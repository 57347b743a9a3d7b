/*
 * Reports scores to Game Center on iPhone or to the Swarm leaderboard on Android. An iPhone report
 * that fails is cached in PlayerPrefs and sent again after the next successful sign-in.
 */
using UnityEngine;

public class SocialScores : MonoBehaviour
{

    static int LastScore;

    void Awake()
    {
        // Keeps this object alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Social.localUser.Authenticate(ProcessAuthentication);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
        }
    }

    // if a score was cached, look at submitting it
    void ProcessAuthentication(bool success)
    {
        if (success)
        {
            if (PlayerPrefs.HasKey("CacheScore"))
            {
                int cacheScore = PlayerPrefs.GetInt("CacheScore");
                // The key is removed before resubmitting, so if that send fails as well,
                // SuccessCheck caches the score again.
                PlayerPrefs.DeleteKey("CacheScore");
                SubmitScore(cacheScore);
            }
        }
        else
        {

        }
    }
    // send the score to the apple game center, or to swarm on android
    public static void SubmitScore(int score)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // The report callback receives only a success flag, so the score is kept here for
            // SuccessCheck to cache.
            LastScore = score;
            Social.ReportScore(score, "owScores01", SuccessCheck);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            if (Swarm.isLoggedIn())
            {
                // On Android the score is sent only when logged in to Swarm; otherwise it is
                // dropped, with no cache.
                SwarmLeaderboard.submitScore(4345, score);
            }
        }
    }

    // if the submit fails, cache the score
    static void SuccessCheck(bool result)
    {
        if (result)
        {
            Debug.Log("score submission successful");
        }
        else
        {
            // Only one cached score is kept, and a failed report replaces it only if it is higher.
            if (!PlayerPrefs.HasKey("CacheScore") || PlayerPrefs.GetInt("CacheScore") < LastScore)
            {
                PlayerPrefs.SetInt("CacheScore", LastScore);
                Debug.Log("CACHING SCORE FOR LATER");
            }
        }
    }
}
