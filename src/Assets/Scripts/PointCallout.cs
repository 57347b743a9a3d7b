/*
 * Pops up a rotated "+N!" label that shrinks and fades to transparent over one second; each new
 * ShowPoints call takes over the same label and ends the earlier animation.
 */
using UnityEngine;
using System.Collections;

public class PointCallout : MonoBehaviour
{
    TextMesh text;          // gets written from code
    int index;
    float angleRange = 12f;     // determines how badly rotated the callout is to start
    float baseScale = 1.75f;
    float shrinkScale = 0.5f;

    // cache text and set text to color clear at start
    void Awake()
    {
        text = GetComponent<TextMesh>();
        // Keeps the label invisible until the first callout fades it in from white.
        renderer.material.color = Color.clear;
    }

    public void ShowPoints(int points)
    {
        StartCoroutine(DisplayLoop(points));
    }

    IEnumerator DisplayLoop(int points)
    {
        // Each run takes a new index, and the loop below runs only while its copy still matches,
        // so a newer callout stops any older one still animating.
        index++;
        int curIndex = index;
        transform.localRotation = Quaternion.Euler(0, 0, Random.Range(-angleRange, angleRange));
        text.text = "+" + points + "!";
        Vector3 startScale = baseScale * Vector3.one;
        Vector3 endScale = shrinkScale * Vector3.one;
        Color startColor = Color.white;
        Color endColor = new Color(1, 1, 1, 0);
        float timer = 1f;

        float t = 0.0f;
        while (curIndex == index && t < 1.0f)
        {
            t += Time.deltaTime / timer;
            transform.localScale = Vector3.Lerp(startScale, endScale, t);
            renderer.material.color = Color.Lerp(startColor, endColor, t);
            yield return 0;
        }
    }

}
