/*
 * Fills two text meshes with the rounded score and the judge's penguin, jump and dive tallies,
 * with the dive seconds shown to one decimal.
 */
using UnityEngine;

public class ScoreBoard : MonoBehaviour
{

    public TextMesh scoreText;
    public TextMesh statsText;

    public void DisplayText()
    {
        scoreText.text = "" + ScoreTracker.Score;
        statsText.text = "" + TheRussianJudge.Penguins + "\n" +
                         TheRussianJudge.Jumps + "\n" +
                         TheRussianJudge.DiveLength.ToString("F1");
    }
}
