/*
 * Checks the game-over scene for a loss and a win, its buttons and escape key, the running
 * character, and the game screen's level art, by setting Attr and PlayerPrefs and then running the
 * start's commands.
 */
using UnityEngine;
using Xunit;

public class GameOverTests : GameTest {
	[Fact]
	public void LossShowsAttemptsJumpsAndPercentAndRetryReplays () {
		Attr.attempt = 3;
		Attr.jumps = 7;
		Attr.percent = 40;
		Run ("load GameOver");
		Assert.Equal ("a : 3", Text ("scoreLabel"));
		Assert.Equal ("j : 7", Text ("bestLabel"));
		Assert.Equal ("40%", Text ("percentLabel"));
		Assert.Equal ("title lost", Sprite ("title"));
		Run ("tap retry");
		Assert.Equal ("GameScreen", Scene);
	}

	[Theory]
	[InlineData (2, 3)]
	[InlineData (1, 2)]
	public void WinShowsTheWonTitleAndOnlyTheHighestStageUnlocksTheNext (int levelIndex, int stage) {
		// With STAGE at 2, winning level index 2 raises it to 3, while index 1 leaves it at 2.
		PlayerPrefs.SetInt ("STAGE", 2);
		Attr.isGameOver = false;
		Attr.levelIndex = levelIndex;
		Run ("load GameOver");
		Assert.Equal ("title won", Sprite ("title"));
		Assert.Equal ("continue", Sprite ("retry"));
		Assert.Equal ("", Text ("percentLabel"));
		Assert.Equal (stage, PlayerPrefs.GetInt ("STAGE"));
		Run ("tap retry");
		Assert.Equal ("MapMenu", Scene);
	}

	[Fact]
	public void MenuEscapeAndShareLeaveOrReachTheActivity () {
		Run ("load GameOver", "tap share");
		Assert.Contains ("activity: share()", output.ToString ());
		Run ("tap menu");
		Assert.Equal ("MainMenu", Scene);
		Run ("load GameOver", "key escape");
		Assert.Equal ("MainMenu", Scene);
	}

	[Fact]
	public void SelectedCharacterRunsAndWraps () {
		Attr.characterIndex = 2;
		Run ("load GameOver");
		Transform runner = Obj ("mrJump2").transform;
		Assert.True (runner.gameObject.activeSelf);
		float x = runner.position.x;
		Run ("wait 0.5");
		// Half a second moves the runner 2.5 units, five a second; another second takes it past
		// the wrap to a negative x.
		Assert.Equal (x + 2.5f, runner.position.x, 1);
		Run ("wait 1");
		Assert.True (runner.position.x < 0);
	}

	[Fact]
	public void GameScreenShowsTheLevelsBackgroundAndWater () {
		Attr.levelIndex = 2;
		Run ("load GameScreen");
		// Level index 2 reads folder 3, one more than the index.
		Assert.Equal ("BackGround/3/bg", Sprite ("bg"));
		Assert.Equal ("BackGround/3/water", Sprite ("water"));
	}
}
