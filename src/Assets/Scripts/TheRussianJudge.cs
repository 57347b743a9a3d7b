/*
 * Keeps static tallies for one run and turns them into a judge's score. The base of 1.5 plus time,
 * air and landing parts gives 10.0 for full time, an empty last breath and one stuck landing.
 */
using UnityEngine;

public class TheRussianJudge : MonoBehaviour
{
    static int penguins;
    static int jumps;

    static float secondsDive;
    static float totalTime;

    static float lastAir = 10;
    static float maxTime = 60f;

    static float landing;


    /// <summary>
    /// Static fields outlive the scene, so each new instance resets them here.
    /// </summary>
    void Start()
    {
        penguins = 0;
        jumps = 0;
        secondsDive = 0;
        totalTime = 0;
        lastAir = 10;
        landing = 0;
    }

    public static int Penguins
    {
        get
        {
            return penguins;
        }
    }

    public static int Jumps
    {
        get
        {
            return jumps;
        }
    }

    public static float DiveLength
    {
        get
        {
            return secondsDive;
        }
    }


    public static void PlusPenguin()
    {
        penguins++;
    }

    public static void PlusJump()
    {
        jumps++;
    }

    public static void PlusDive(float time)
    {
        secondsDive += time;
    }

    public static void PlusTime(float time)
    {
        // Once the total reaches 60 seconds it stays at 60, so the time part of the score is at
        // most 3.3.
        totalTime += time;
        // cap the time at the long end of the longest time
        totalTime = Mathf.Min(totalTime, maxTime);
    }

    public static void ComeUpForAir(float airLeft)
    {
        lastAir = airLeft;
    }

    public static void DeathMethod(Landing landingQuality)
    {
        if (landingQuality == Landing.Stuck)
        {
            landing += 1f;
        }
        else if (landingQuality == Landing.AlmostStuck)
        {
            landing += 0.5f;
        }
        else
        {
            landing += 0;
        }
    }

    public static float RussianScore()
    {
        float penguinWeight = 1.5f;
        float timeWeight = 3.3f;
        float airWeight = 3.7f;
        float landingWeight = 1.5f;

        float russianTime = (totalTime / maxTime) * timeWeight;
        // With 0 air left this gives 1.08, clamped to 1, for 3.7 points; 1 air gives 0.54 * 3.7 ≈
        // 2.0; 2 or more, including the starting value of 10, gives 0.
        float russianAir = Mathf.Clamp(1.08f - 0.54f * lastAir, 0.0f, 1.0f) * airWeight;
        // Each DeathMethod call adds to landing, so a single stuck landing gives 1.5 and an
        // almost-stuck one 0.75.
        float russianLanding = landing * landingWeight;
        return penguinWeight + russianTime + russianAir + russianLanding;
    }
}
