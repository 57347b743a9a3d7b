using UnityEngine;

public class ScoreTracker : MonoBehaviour
{

    public static ScoreTracker instance;

    public PointCallout pointCallout;
    public TextMesh scoreDisplay;
    public GameObject BeatMaxScore;

    private float score;
    private float maxScore;

    private bool beatMax;
    private float scorePerSecond = 167f;

    void Awake()
    {
        instance = this;
        maxScore = ScoreServer.GetLocalScore();
    }

    // adds score over time, scaled by the level's pause ratio, while the game is running
    // updates the score display and notes when the saved high score is beaten
    void Update()
    {
        if (!LevelSpooler.gameOver)
        {
            // 167 points per second, scaled by PauseRatio, and none once the game is over.
            score += scorePerSecond * LevelSpooler.PauseRatio * Time.deltaTime;
        }
        scoreDisplay.text = "Score: " + Mathf.RoundToInt(score);
        if (!beatMax)
        {
            // Compared with the best score saved when Awake ran; once set, beatMax is never
            // cleared.
            if (score > maxScore)
            {
                beatMax = true;
            }
        }
    }

    // some quick functions for other scripts to get score results
    public static float Score
    {
        get
        {
            // Rounded to a whole number even though the property is a float.
            return Mathf.RoundToInt(instance.score);
        }
    }

    // displays the points as they are added in the show amount of points popup
    public static void AddScore(float score)
    {
        if (!LevelSpooler.gameOver)
        {
            instance.score += score;
            // The callout shows the points cut down to a whole number while the full value is
            // added: 12.7 shows "+12!".
            instance.pointCallout.ShowPoints((int)score);
        }
    }

    // submit the scores
    public void SubmitScores()
    {
        ScoreServer.SaveLocalScore(score);
        SocialScores.SubmitScore(Mathf.RoundToInt(score));
    }
}
