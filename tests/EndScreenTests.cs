/*
 * Checks the game-over and level-complete screens by building each alone, sending Start and OnGUI,
 * and clicking at fixed points. Each test then reads the printed GUI lines, PlayerPrefs,
 * Time.timeScale and Application.loadedLevelName. Both screens print the run results set in the
 * constructor, so the asserts look for "3:07", "2" and "1500".
 */
using UnityEngine;
using Xunit;
using static Program;

public class EndScreenTests : Host
{
	public EndScreenTests()
	{
		// Runs after Host's constructor has zeroed Horse_Run, so these values reach every test.
		Horse_Run.minutes = 3;
		Horse_Run.seconds = 7;
		Horse_Run.isFalutValue = 2;
		Horse_Run.currentCash = 1500;
	}

	/// <summary>
	/// Named Screen, which hides UnityEngine.Screen inside this class, so the tests spell that one
	/// out in full.
	/// </summary>
	private T Screen<T>() where T : MonoBehaviour, new()
	{
		T screen = Make<T>(typeof(T).Name);
		typeof(T).GetField("LoadingTexture").SetValue(screen, new Texture2D { name = "loading" });
		Send("Start", screen);
		return screen;
	}

	[Fact]
	public void GameOverShowsTheResultsFrozenAndReplayIsFoundThroughTheScale()
	{
		UnityEngine.Screen.width = 2048;
		UnityEngine.Screen.height = 1536;
		Horse_Run.IsGameOver = true;
		GameOver_Script gameOver = Screen<GameOver_Script>();
		// On the 2048x1536 screen this lands at GUI y 220, and the assert below shows it loads no
		// level.
		Click(600, 1536 - 220, "OnGUI", gameOver);
		Assert.Contains("\"3:07\"", Output);
		Assert.Contains("\"2\"", Output);
		Assert.Contains("\"1500\"", Output);
		Assert.DoesNotContain("GO_Instruction", Output);
		Assert.Equal((0f, "T", null), (Time.timeScale, PlayerPrefs.GetString("H"), Application.loadedLevelName));
		Click(1100, 1536 - 430, "OnGUI", gameOver);
		Assert.Equal((1f, false, true, "LoadingScene"), (Time.timeScale, Horse_Run.IsGameOver, Horse_Run.GameOverGUI, Application.loadedLevelName));
		Assert.Contains("GUI.DrawTexture [0, 0, 2048 x 1536] \"loading\"", Output);
	}

	[Fact]
	public void GameOverDrawsOnlyWhileOverSavesOnceShowsTheInstructionAfterTheFinishAndGoesHome()
	{
		GameOver_Script gameOver = Screen<GameOver_Script>();
		Send("OnGUI", gameOver);
		// With IsGameOver still false, nothing is drawn or printed.
		Assert.Equal("", Output);
		Horse_Run.IsGameOver = true;
		IsLevelCompleteTrigger.isLevelCompleteCollide = true;
		Send("OnGUI", gameOver);
		Assert.Contains("GO_Instruction", Output);
		PlayerPrefs.SetString("H", "F");
		Click(600, 768 - 340, "OnGUI", gameOver);
		Assert.Equal(("F", "MainMenu_3D_Scene"), (PlayerPrefs.GetString("H"), Application.loadedLevelName));
	}

	[Fact]
	public void LevelCompleteShowsTheResultsFrozenAndReplays()
	{
		Horse_Run.IsCongrulations = true;
		Congrulation_Script complete = Screen<Congrulation_Script>();
		Send("OnGUI", complete);
		Assert.Contains("\"3:07\"", Output);
		Assert.Equal((0f, "T"), (Time.timeScale, PlayerPrefs.GetString("U")));
		PlayerPrefs.SetString("U", "F");
		Click(600, 768 - 220, "OnGUI", complete);
		Assert.Equal((1f, false, true, "F", "GamePlayScene"), (Time.timeScale, Horse_Run.IsCongrulations, Horse_Run.GameOverGUI, PlayerPrefs.GetString("U"), Application.loadedLevelName));
		Horse_Run.IsCongrulations = true;
		Click(600, 768 - 340, "OnGUI", complete);
		Assert.Equal("MainMenu_3D_Scene", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(1, 2)]
	[InlineData(2, 3)]
	[InlineData(3, 4)]
	[InlineData(4, 4)]
	public void NextMovesTheLevelOneStepAndLoadsTheLevelSelect(int level, int next)
	{
		(Horse_Run.isLevel1, Horse_Run.isLevel2, Horse_Run.isLevel3, Horse_Run.isLevel4) = (level == 1, level == 2, level == 3, level == 4);
		Horse_Run.IsCongrulations = true;
		// GUI y 420 on the 768-high screen; level 4 has no next, so it stays at 4.
		Click(600, 768 - 420, "OnGUI", Screen<Congrulation_Script>());
		Assert.Equal(new[] { next == 1, next == 2, next == 3, next == 4 }, new[] { Horse_Run.isLevel1, Horse_Run.isLevel2, Horse_Run.isLevel3, Horse_Run.isLevel4 });
		Assert.Equal("Select_Level", Application.loadedLevelName);
	}
}
