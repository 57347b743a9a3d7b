/*
 * Keeps only the highest score under the PlayerPrefs key "Score"; reading it returns 0 until
 * something has been saved.
 */
using UnityEngine;

public class ScoreServer
{
    // these scores are saved on the computer, not on a server
    public static void SaveLocalScore(float score)
    {
        if (!PlayerPrefs.HasKey("Score"))
        {
            PlayerPrefs.SetFloat("Score", score);
        }
        else
        {
            float oldScore = PlayerPrefs.GetFloat("Score");
            // Equal or lower scores leave the stored best as it is.
            if (oldScore < score)
            {
                PlayerPrefs.SetFloat("Score", score);
            }
        }
    }

    public static float GetLocalScore()
    {
        if (!PlayerPrefs.HasKey("Score"))
        {
            return 0;
        }
        else
        {
            return PlayerPrefs.GetFloat("Score");
        }
    }
}
