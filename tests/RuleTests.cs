// The rules that the jobs rest on, related cases grouped.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests in the "engine" collection run one at a time under xUnit, which matters because they
/// change static state such as Social.signedIn and PlayerPrefs.
/// </summary>
[Collection("engine")]
public class RuleTests
{
	[Fact]
	public void RussianJudgeWeighsPenguinTimeUpToItsCapAirLeftAndLanding()
	{
		Game.Run();
		Game.Do("key P");
		// A time of 1000 scores only 1.5 + 3.3, the same as any time at or above the cap.
		TheRussianJudge.PlusTime(1000f);
		Assert.Equal(1.5f + 3.3f, TheRussianJudge.RussianScore(), 3);
		// With 2 left, air adds nothing, so the score stays at 4.8.
		TheRussianJudge.ComeUpForAir(2f);
		Assert.Equal(4.8f, TheRussianJudge.RussianScore(), 3);
		// With 1 left, air adds 0.54 of its 3.7 maximum, about 2.0.
		TheRussianJudge.ComeUpForAir(1f);
		Assert.Equal(4.8f + 0.54f * 3.7f, TheRussianJudge.RussianScore(), 3);
		// With no air left, the full 3.7 is added, so a flubbed landing brings the score to 8.5.
		TheRussianJudge.ComeUpForAir(0f);
		TheRussianJudge.DeathMethod(Landing.Flubbed);
		Assert.Equal(8.5f, TheRussianJudge.RussianScore(), 3);
		// Each better landing raises the score: 0.75 more for almost stuck and 2.25 more for
		// stuck, compared with flubbed.
		TheRussianJudge.DeathMethod(Landing.AlmostStuck);
		Assert.Equal(9.25f, TheRussianJudge.RussianScore(), 3);
		TheRussianJudge.DeathMethod(Landing.Stuck);
		Assert.Equal(10.75f, TheRussianJudge.RussianScore(), 3);
		Game.Do("key P");
	}

	[Fact]
	public void ScoreServerKeepsTheHigherOfTwoSavedScores()
	{
		Game.Start();
		// A fresh start with nothing saved reads as 0.
		Assert.Equal(0f, ScoreServer.GetLocalScore());
		ScoreServer.SaveLocalScore(900f);
		// A lower score does not replace the 900 already saved.
		ScoreServer.SaveLocalScore(400f);
		Assert.Equal(900f, ScoreServer.GetLocalScore());
		ScoreServer.SaveLocalScore(1200f);
		Assert.Equal(1200f, PlayerPrefs.GetFloat("Score"));
	}

	[Fact]
	public void GameCenterKeepsTheHighestFailedScoreAndSendsItOnceSignedIn()
	{
		// The temp file holds the prefs, so the second start below reads the score cached by the
		// first.
		string prefs = Path.GetTempFileName();
		try
		{
			Game.Start(RuntimePlatform.IPhonePlayer, prefs: prefs);
			SocialScores.SubmitScore(500);
			SocialScores.SubmitScore(300);
			// While signed out, scores are cached and only the highest is kept.
			Assert.Equal(500, PlayerPrefs.GetInt("CacheScore"));
			SocialScores.SubmitScore(800);
			Social.signedIn = true;
			// Restarting while signed in reports the cached 800 and then clears the cache key.
			Game.Start(RuntimePlatform.IPhonePlayer, prefs: prefs);
			Assert.Contains("Game Center: 800 reported to owScores01", Game.Heard);
			Assert.False(PlayerPrefs.HasKey("CacheScore"));
		}
		finally
		{
			// This resets the static sign-in flag so that later tests start signed out.
			Social.signedIn = false;
			File.Delete(prefs);
		}
	}

	[Fact]
	public void ScorePenguinHoldsUpTheJudgesDigitsWithASignOfItsOwnForTen()
	{
		foreach (Landing landing in new[] { Landing.AlmostStuck, Landing.Stuck })
		{
			Game.Run();
			Game.Do("key P");
			TheRussianJudge.PlusTime(60f);
			TheRussianJudge.ComeUpForAir(0f);
			TheRussianJudge.DeathMethod(Landing.AlmostStuck);
			// For the stuck case, almost stuck is applied first and stuck after it.
			if (landing == Landing.Stuck) TheRussianJudge.DeathMethod(landing);
			Game.Do("key G", "wait 5", "key P");
			bool ten = landing == Landing.Stuck;
			// The expected scores are 9.2 and 10.7.
			Assert.Equal(ten ? ".7" : ".2", Game.Text("RightDigit"));
			Assert.Equal(ten ? "10" : "9", Game.Text(ten ? "LeftDigit10" : "LeftDigit"));
			Assert.Equal(ten, Game.Find("LeftDigit10").GetComponent<Renderer>().enabled);
			Assert.Equal(ten, Game.Find("LeftSign10Up").GetComponent<Renderer>().enabled);
			Assert.Equal(!ten, Game.Find("LeftDigit").GetComponent<Renderer>().enabled);
			Assert.False(Game.Find("LeftSignDown").GetComponent<Renderer>().enabled);
		}
	}

	[Fact]
	public void SpoolerHoldsTheWorldWhilePausedAndReusesObstaclesThatLeave()
	{
		// Seed 5 fixes the spawns, so the mine appears at x = 100.
		Game.Run(seed: 5);
		Game.Do("wait 4.2");
		GameObject mine = Game.Find("Mine(Clone)");
		Assert.Equal(100f, mine.transform.position.x);
		LevelSpooler.Pause();
		Vector3 floe = Game.Find("IceFloe(Clone)").transform.position;
		Game.Do("wait 1");
		// While paused, the floe stays where it was through the wait.
		Assert.Equal(floe.x, Game.Find("IceFloe(Clone)").transform.position.x);
		LevelSpooler.Pause();
		Assert.Equal(1f, LevelSpooler.PauseRatio);
		Game.Do("wait 0.8", "key Space", "wait 2");
		Assert.InRange(mine.transform.position.x, -8f, 9.5f);
		// The mine has moved into view, and four root-level obstacles remain.
		Assert.Equal(4, Host.Objects.Count(o => o.GetComponent<Obstacle>() != null && o.transform.parent == null));
	}

	[Fact]
	public void AirGaugeBubblesEmptyFromTheRightAsTheAirRunsOut()
	{
		Game.Run();
		Game.Do("key P");
		// The tank is half full: 3.375 of 6.75.
		AirGauge.gauge.SetAirLevel(0.5f * 6.75f, 6.75f);
		Transform[] bubbles = Host.Objects.Where(o => o.name == "AirBubble(Clone)").Select(o => o.transform).OrderBy(t => t.localPosition.x).ToArray();
		// Half of five bubbles is 2.5, so the two leftmost bubbles are full size (0.8) and the
		// third is half size (0.4).
		Assert.Equal(new[] { 0.8f, 0.8f, 0.4f }, bubbles.Take(3).Select(b => (float)System.Math.Round(b.localScale.x, 2)));
		Assert.Equal(new[] { true, true, true, false, false }, bubbles.Select(b => b.GetComponent<Renderer>().enabled));
		Game.Do("key P");
	}
}
