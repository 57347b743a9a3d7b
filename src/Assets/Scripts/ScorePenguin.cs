/*
 * Raises the judge penguin from below the screen, swaps to its sign-holding texture and shows the
 * judge's score as a whole number plus one decimal digit, then bobs it in place. The coroutine
 * starts only when DisplayScore is called, and its bobbing loop never ends on its own.
 */
using UnityEngine;
using System.Collections;

public class ScorePenguin : MonoBehaviour
{

    public Texture2D penguinHolding;			// texture when holding sign
    public Texture2D penguinWaiting;			// texture when standing

    public TextMesh leftDigit;					// whole number below ten
    public TextMesh leftDigit10;				// whole number for a perfect ten
    public TextMesh rightDigit;					// sign digit
    public Renderer leftSignUp;
    public Renderer leftSign10Up;
    public Renderer rightSignUp;
    public Renderer leftSignDown;
    public Renderer rightSignDown;

    public void Start()
    {
        transform.position = new Vector3(3.5f, -7, -3.5f);
    }

    // another call from the outside
    public void DisplayScore()
    {
        StartCoroutine(ScoreDisplaySequence());
    }

    // start pulling up the score penguin and start bobbing it once it reaches its stop
    IEnumerator ScoreDisplaySequence()
    {
        transform.parent = null; // reparent the penguin without iterating the game over scale change
        Vector3 startPosition = new Vector3(3.5f, -7, -9);
        Vector3 endPosition = new Vector3(3.5f, -4.5f, -9);
        float score = TheRussianJudge.RussianScore();
        int leftNumber = Mathf.FloorToInt(score);
        // Subtracting 0.05 before rounding keeps the tenth from rounding up: 7.38 gives left 7 and
        // (0.38 - 0.05) * 10 = 3.3, which rounds to 3.
        int rightNumber = Mathf.RoundToInt((score - leftNumber - 0.05f) * 10f);
        float timer = 2f;
        float t = 0.0f;
        // The arc 4.5t - 4.5t² overshoots to 1.125 at t = 0.5 and is back at exactly 1 at t = 2/3,
        // so the penguin pops past its stop and settles there after about 1.33 seconds.
        while (t < 0.66667f)
        {
            t += Time.deltaTime / timer;
            float r = 4.5f * t - 4.5f * t * t;
            transform.position = startPosition * (1 - r) + endPosition * r;
            yield return 0;
        }

        yield return new WaitForSeconds(0.15f);

        renderer.material.mainTexture = penguinHolding;
        rightSignDown.enabled = false;
        rightSignUp.enabled = true;
        rightDigit.renderer.material.color = Color.black;
        rightDigit.text = "." + rightNumber;
        rightDigit.renderer.enabled = true;
        leftSignDown.enabled = false;

        // A score of 10 needs a separate two-digit text and a wider sign; every other whole part
        // uses the single-digit sign.
        if (leftNumber == 10)
        {
            leftDigit10.renderer.enabled = true;
            leftDigit10.renderer.material.color = Color.black;
            leftDigit10.text = "10";
            leftSign10Up.enabled = true;
        }
        else
        {
            leftDigit.renderer.enabled = true;
            leftDigit.renderer.material.color = Color.black;
            leftDigit.text = "" + leftNumber;
            leftSignUp.enabled = true;
        }

        float hoverRate = 0.5f;
        float hoverAmount = 0.02f;
        Vector3 pos = transform.position;
        t = 0;
        // Bobs 0.02 units up and down around the stop, one full cycle every 4 seconds.
        while (true)
        {
            t += Time.deltaTime;
            transform.position = pos + Vector3.up * hoverAmount * Mathf.Sin(t * hoverRate * Mathf.PI);
            yield return 0;
        }
    }
}
