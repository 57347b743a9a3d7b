// One test a job of shared/JOBS.md, each from the scene where the job starts, played as a player plays.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class JobTests
{
	[Fact]
	public void StartLoadsTheLobbyWithItsMusicAndKeepsAudioAndScoresAcrossScenes()
	{
		Game.Start();
		Assert.Equal(new[] { "scene Preload", "scene Lobby", "music lobby-theme" }, Game.Heard.Take(3));
		Game.Tap("Credits");
		Game.Do("wait 0.1");
		Game.Tap("Back");
		Game.Do("wait 0.1");
		Game.Tap("Play");
		Game.Do("wait 0.1");
		Assert.Contains("scene Gameplay", Game.Heard);
		Assert.Single(Host.Objects, o => o.name == "AudioManager");
		Assert.Single(Host.Objects, o => o.name == "SocialScores");
	}

	[Fact]
	public void LobbyButtonsLoadTheirScenesOrQuit()
	{
		foreach (string[] press in new[] { new[] { "Play", "scene Gameplay" }, new[] { "Controls", "scene Controls" }, new[] { "Credits", "scene Credits" }, new[] { "Quit", "quit" } })
		{
			Game.Start();
			Game.Tap(press[0]);
			Assert.Equal(press[1], Game.Heard.Last());
		}
		Game.Start();
		Game.Do("click 1200 700", "wait 1");
		Assert.Equal("music lobby-theme", Game.Heard.Last());
		Game.Start(RuntimePlatform.IPhonePlayer);
		Game.Tap("Play");
		Assert.Contains("scene Gameplay", Game.Heard);
		Game.Start();
		Game.Do("press 640 534");
		Assert.Equal("scene Gameplay", Game.Heard.Last());
	}

	[Fact]
	public void ScoresPanelSlidesInWithTheSavedHighScoreAndOutOnAClick()
	{
		Game.Start();
		PlayerPrefs.SetFloat("Score", 12345.4f);
		Game.Tap("Scores");
		Game.Do("wait 1.5");
		Assert.Equal(640f, Game.Screen("ScoreBox").x, 1);
		Assert.Equal("12,345", Game.Text("HighScore"));
		Game.Tap("Play");
		Game.Do("wait 1.5");
		Assert.Equal(14f, Game.Find("ScoreBox").transform.position.x, 1);
		Assert.DoesNotContain("scene Gameplay", Game.Heard);
	}

	[Fact]
	public void ScoresButtonOpensGameCenterOnIPhoneAndSwarmOnAndroidOnceSignedIn()
	{
		Game.Start(RuntimePlatform.IPhonePlayer);
		Game.Tap("Scores");
		Assert.Equal("Game Center leaderboard shown", Game.Heard.Last());
		Game.Start(RuntimePlatform.Android);
		Game.Do("wait 1.1", "touch 10 10", "wait 1.1");
		Swarm.loggedIn = true;
		try
		{
			Game.Tap("Scores");
			Assert.Equal("Swarm leaderboards shown", Game.Heard.Last());
		}
		finally { Swarm.loggedIn = false; }
	}

	[Fact]
	public void SwarmPopupComesOnTheFirstAndroidStartOnly()
	{
		string prefs = Path.GetTempFileName();
		try
		{
			Game.Start(RuntimePlatform.Android, prefs: prefs);
			Game.Do("wait 1.1");
			Assert.Equal(640f, Game.Screen("SwarmPopup").x, 1);
			Game.Do("touch 100 100", "wait 1.1");
			Assert.Equal(15f, Game.Find("SwarmPopup").transform.position.x, 1);
			Game.Start(RuntimePlatform.Android, prefs: prefs);
			Game.Do("wait 1.1");
			Assert.Equal(15f, Game.Find("SwarmPopup").transform.position.x, 1);
		}
		finally { File.Delete(prefs); }
	}

	[Fact]
	public void AndroidBackButtonQuits()
	{
		Game.Start(RuntimePlatform.Android);
		Game.Do("key Escape");
		Assert.Equal("quit", Game.Heard.Last());
	}

	[Fact]
	public void ControlsShowTwoSlidesThenTheLobby()
	{
		Game.Start();
		Game.Tap("Controls");
		Game.Do("wait 0.1");
		Assert.Equal("controls-1", Game.Texture("ControlsPanel"));
		Game.Do("click 640 400");
		Assert.Equal("controls-2", Game.Texture("ControlsPanel"));
		Game.Do("click 640 400");
		Assert.Equal("scene Lobby", Game.Heard.Last());
	}

	[Fact]
	public void CreditsFadeEveryNameInOnceARoundWithTheirMusicAndAClickReturns()
	{
		Game.Start();
		Game.Tap("Credits");
		Game.Do("wait 0.5");
		Assert.Equal("music credits-theme", Game.Heard.Last());
		float fading = Game.Find("CreditName").GetComponent<Renderer>().material.color.a;
		Assert.InRange(fading, 0.1f, 0.9f);
		string[] names = Enumerable.Range(0, 6).Select(i => { string n = Game.Text("CreditName"); Game.Do("wait 3.55"); return n; }).ToArray();
		Assert.Equal(6, names.Distinct().Count());
		Game.Do("click 900 600");
		Assert.Equal("scene Lobby", Game.Heard.Last());
	}

	[Fact]
	public void RunCountsTheScoreSpeedsUpAndMovesTheWorldOfOneLocale()
	{
		Game.Run(seed: 4);
		Assert.StartsWith("music game-track-", Game.Heard.Last());
		Vector3 floor = Game.Find("Floor(Clone)").transform.position, fish = Game.Find("Fish(Clone)").transform.position;
		Game.Do("wait 1");
		Assert.Equal("Score: 184", Game.Text("Score"));
		Assert.True(LevelSpooler.Speed > 6.5f);
		Assert.True(Game.Find("Floor(Clone)").transform.position.x < floor.x);
		Assert.True(Game.Find("Fish(Clone)").transform.position.x < fish.x);
		string locale = Game.Texture("Sky").Replace("-sky", "");
		Assert.All(Host.Objects.Where(o => o.GetComponent<Landscape>() != null), o => Assert.StartsWith(locale, Game.Texture(o.name)));
	}

	[Fact]
	public void JumpRaisesWhaleAndWagonAndLandsWithASplash()
	{
		Game.Run();
		float whale = Game.Find("Whale").transform.position.y, wagon = Game.Find("Wagon").transform.position.y;
		Game.Do("key Space", "wait 0.5");
		Assert.True(Game.Find("Whale").transform.position.y > whale + 2f);
		Assert.True(Game.Find("Wagon").transform.position.y > wagon + 1f);
		Assert.Equal("sound jump", Game.Heard.Last());
		Game.Do("wait 1.6");
		Assert.Equal("sound splash", Game.Heard.Last());
		Assert.Equal(whale, Game.Find("Whale").transform.position.y, 1);
		Assert.Equal(1, TheRussianJudge.Jumps);
		Assert.NotNull(Game.Find("Splash(Clone)"));
		Game.Do("wait 0.2", "key UpArrow 0.5");
		Assert.Equal(2, TheRussianJudge.Jumps);
	}

	[Fact]
	public void DiveFollowsThePointerWithMuffledMusicAndAnAirGaugeUntilTheWhaleDrowns()
	{
		Game.Run(seed: 19);
		Game.Do("press 640 176 1.5");
		Assert.Equal(-2.8f, Game.Find("WhaleGimbal").transform.position.y, 1);
		Assert.Contains(Host.Objects, o => o.name == "AirBubble(Clone)" && o.transform.localScale.x < 0.79f);
		Assert.True(Game.Find("AudioQueue").GetComponent<AudioLowPassFilter>().enabled);
		Assert.Equal(4.35f, Game.Find("AirGauge").transform.position.y, 1);
		Game.Do("wait 2");
		Assert.Equal(-0.4f, Game.Find("WhaleGimbal").transform.position.y, 1);
		Assert.Equal(5.5f, Game.Find("AirGauge").transform.position.y, 1);
		Assert.NotNull(Game.Find("AirPlume(Clone)"));
		Game.Do("press 640 176 7.5");
		Assert.Contains("sound drown", Game.Heard);
		Assert.True(PlayerControls.GameOver);
		// the judge hears of the air that was left when the whale came up, not of a full breath
		Game.Run(seed: 19);
		Game.Do("press 640 176 5.5", "wait 2");
		Assert.True(TheRussianJudge.RussianScore() > 1.5f + 0.5f + 1f);
	}

	[Fact]
	public void ObstaclesComeInWithTheirSoundsAndScoreWhenTheyLeave()
	{
		Game.Run(seed: 5);
		Game.Do("wait 4.2");
		Assert.Equal("+1250!", Game.Text("PointCallout"));
		Assert.InRange(ScoreTracker.Score, 1250f + 650f, 1250f + 750f);
		Assert.Equal("sound ice", Game.Heard.Last());
		Assert.InRange(Game.Find("IceFloe(Clone)").transform.position.x, 7f, 10f);
		Game.Do("wait 0.8", "key Space", "wait 3");
		Assert.False(PlayerControls.GameOver);
		Assert.InRange(TheRussianJudge.Penguins, 2, 7);
		Assert.Equal(Host.Objects.Count(o => o.name == "Penguin(Clone)" && o.activeInHierarchy), TheRussianJudge.Penguins);
		Assert.InRange(ScoreTracker.Score, 2500f + 1250f, 2500f + 1450f);
		Game.Run(seed: 9);
		Game.Do("wait 5");
		Assert.Contains("sound horn", Game.Heard);
	}

	[Fact]
	public void CrashOnAMineExplodesItAndOnTheWagonBlowsTheWagonUp()
	{
		Game.Run(seed: 19);
		Game.Do("press 640 0 4");
		Assert.Equal(new[] { "sound explosion", "sound game-over" }, Game.Heard.Where(h => h.StartsWith("sound")).Take(2));
		Assert.NotNull(Game.Find("MineExplosion(Clone)"));
		Assert.True(PlayerControls.GameOver);
		Game.Run(seed: 5);
		Game.Do("wait 4.7", "key Space", "wait 2");
		Assert.Equal(new[] { "sound wham", "sound explosion" }, Game.Heard.Where(h => h.StartsWith("sound")).Skip(2).Take(2));
		Assert.NotNull(Game.Find("WagonExplosion(Clone)"));
		Assert.Null(Game.Find("Wagon"));
		Assert.Null(Game.Find("Rope"));
		// a player who holds the pointer low as the jump ends in a crash does not dive on after game over
		Game.Run(seed: 5);
		Game.Do("wait 4.7", "key Space", "press 640 176 2");
		Assert.Equal(0f, TheRussianJudge.DiveLength);
	}

	[Fact]
	public void GameOverDropsTheCardShowsTheBoardAndTheJudgeAndSavesTheScore()
	{
		Game.Run(seed: 2);
		Game.Do("wait 8");
		Assert.True(PlayerControls.GameOver);
		Assert.Equal(new[] { "sound wham", "sound game-over" }, Game.Heard.Where(h => h.StartsWith("sound")).Skip(1));
		Assert.Equal(new Vector3(640, 400, 5), Game.Screen("GameOverCard"));
		Assert.Matches("^You have died of .+!$", Game.Text("DeathCause"));
		Assert.Equal(ScoreTracker.Score.ToString(), Game.Text("BoardScore"));
		Assert.Equal("0\n0\n0.0", Game.Text("BoardStats"));
		float judge = TheRussianJudge.RussianScore();
		Assert.Equal("" + Mathf.FloorToInt(judge), Game.Text("LeftDigit"));
		Assert.Equal("penguin-holding", Game.Texture("ScorePenguin"));
		Assert.InRange(LevelSpooler.Speed, 0f, 0.5f);
		Assert.Equal(ScoreTracker.Score, PlayerPrefs.GetFloat("Score"), 0);
	}

	[Fact]
	public void GameOverScoreGoesToGameCenterOrIsCachedAndToSwarmWhenSignedIn()
	{
		Game.Run(RuntimePlatform.IPhonePlayer, 2);
		Game.Do("wait 4");
		Assert.Equal((int)ScoreTracker.Score, PlayerPrefs.GetInt("CacheScore"));
		Game.Start(RuntimePlatform.Android);
		Game.Do("wait 1.1", "touch 10 10", "wait 1.1");
		Game.Tap("Play");
		Swarm.loggedIn = true;
		try
		{
			Game.Do("wait 8");
			Assert.Equal("Swarm: " + ScoreTracker.Score + " submitted to leaderboard 4345", Game.Heard.First(h => h.StartsWith("Swarm:")));
		}
		finally { Swarm.loggedIn = false; }
	}

	[Fact]
	public void AfterGameOverReplayStartsAgainAndAClickElsewhereGoesToTheLobby()
	{
		Game.Run(seed: 2);
		Game.Do("wait 8");
		Game.Tap("Replay");
		Assert.Equal("scene Gameplay", Game.Heard.Last(h => h.StartsWith("scene")));
		Assert.False(PlayerControls.GameOver);
		Game.Run(seed: 2);
		Game.Do("wait 8", "click 1000 600");
		Assert.Equal("scene Lobby", Game.Heard.Last(h => h.StartsWith("scene")));
	}

	[Fact]
	public void PauseStopsTheWorldUntilPressedAgainButNotAfterGameOver()
	{
		Game.Run(seed: 2);
		Game.Tap("Pause");
		string score = Game.Text("Score");
		Game.Do("wait 2");
		Assert.Equal(score, Game.Text("Score"));
		Assert.Equal("play-icon", Game.Texture("Pause"));
		Assert.Equal(0f, LevelSpooler.PauseRatio);
		Game.Do("key P");
		Assert.Equal("pause-icon", Game.Texture("Pause"));
		Game.Do("wait 0.5");
		Assert.NotEqual(score, Game.Text("Score"));
		Game.Do("wait 6", "key P");
		Game.Tap("Pause");
		Assert.Equal(1f, LevelSpooler.PauseRatio);
	}

	[Fact]
	public void MusicFollowsTheScenesTracksFollowOneAnotherAndKeysChangeThePitch()
	{
		Game.Start(seed: 3);
		Game.Tap("Credits");
		Game.Tap("Back");
		Game.Tap("Play");
		Game.Do("key P", "wait 41");
		Assert.Equal(new[] { "music lobby-theme", "music credits-theme", "music lobby-theme", "music game-track-2", "music game-track-1" }, Game.Heard.Where(h => h.StartsWith("music")));
		AudioSource music = Game.Find("AudioManager").GetComponent<AudioSource>();
		Game.Do("key Alpha9", "key Alpha9", "key Alpha0");
		Assert.Equal(1.05f, music.pitch, 3);
		Game.Do("key P");
	}

	[Fact]
	public void LetterboxKeepsA16By10ViewWhereClicksLand()
	{
		Game.Start(width: 1280, height: 1024);
		Assert.Equal(new Rect(0f, 0.109375f, 1f, 0.78125f), Camera.main.rect);
		Assert.InRange(Game.Screen("Play").y, 112f + 500f, 112f + 540f);
		Game.Tap("Play");
		Assert.Equal("scene Gameplay", Game.Heard.Last());
	}
}
