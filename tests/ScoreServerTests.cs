using UnityEngine;
using Xunit;

[Collection("engine")]
public class ScoreServerTests
{
	[Fact]
	public void KeepsTheHigherOfTwoSavedScores()
	{
		Host.Reset();
		ScoreServer.SaveLocalScore(900f);
		ScoreServer.SaveLocalScore(400f);
		Assert.Equal(900f, ScoreServer.GetLocalScore());
		ScoreServer.SaveLocalScore(1200f);
		Assert.Equal(1200f, PlayerPrefs.GetFloat("Score"));
	}
}
