/*
 * Drives the gameplay controller built by Gameplay frame by frame and checks character movement
 * along the level paths, the Push and Easy speed buttons, the camera and two small helper
 * components. The constructor sends Start, then sets gameStart and level 1 in Horse_Run's static
 * flags, so each test begins running on level 1. Frame sets Time.deltaTime and sends Update
 * followed by LateUpdate. Press simulates clicks with a held frame and a released frame, and Path
 * builds two-point control paths at a chosen x.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Program;

public class RunTests : Host
{
	private readonly Controller_MainMenu run = Gameplay();

	public RunTests()
	{
		Send("Start", run);
		Horse_Run.gameStart = true;
		Horse_Run.isLevel1 = true;
	}

	private void Frame(float deltaTime)
	{
		Time.deltaTime = deltaTime;
		Send("Update", run);
		Send("LateUpdate", run);
	}

	// The speed the controller prints each running frame, to four places.
	private float Speed { get { return System.MathF.Round(float.Parse(Regex.Matches(Output, @"^speed(\S+)", RegexOptions.Multiline).Last().Groups[1].Value), 4); } }

	private void Press(GUITexture button, int times = 1)
	{
		Rect r = button.GetScreenRect();
		// Aims one pixel inside the button's screen rectangle so the hit test lands on it.
		Input.mousePosition = new Vector3(r.x + 1, r.y + 1, 0);
		for (int i = 0; i < times; i++)
		{
			// One held frame then one released frame make a single press; the next press counts
			// only after the release frame.
			Input.mouseButtonsHeld.Add(0);
			Frame(0);
			Input.mouseButtonsHeld.Clear();
			Frame(0);
		}
	}

	private Transform[] Path(float x)
	{
		// Builds points at z 0 and z 10, both at height 1 and the given x.
		return new[] { 0, 10 }.Select(z => { Transform t = Make<Transform>("p"); t.position = new Vector3(x, 1, z); return t; }).ToArray();
	}

	[Fact]
	public void TheCharacterRunsAlongThePathOnTheFloorFacingAhead()
	{
		Assert.Equal(2, run.character.Cast<Transform>().Single().gameObject.layer);
		// One long frame of about 22.2 seconds, 1/3 divided by 0.015, is expected to carry the
		// character to (10, 0, 10); the zero frame after it adds no time.
		Frame(1 / 3f / 0.015f);
		Frame(0);
		Vector3 p = run.character.position;
		Assert.Equal((10f, 0f, 10f), (System.MathF.Round(p.x, 2), p.y, System.MathF.Round(p.z, 2)));
		Assert.Equal((0f, 0f), (run.character.eulerAngles.x, run.character.eulerAngles.z));
		// Only pitch and roll are pinned to zero; yaw is checked within ten degrees either side of
		// 90.
		Assert.InRange(run.character.eulerAngles.y, 80f, 100f);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	public void TheActiveLevelChoosesThePath(int level)
	{
		(run.controlPath, run.controlPath2, run.controlPath3, run.controlPath4) = (Path(100), Path(200), Path(300), Path(400));
		(Horse_Run.isLevel1, Horse_Run.isLevel2, Horse_Run.isLevel3, Horse_Run.isLevel4) = (level == 1, level == 2, level == 3, level == 4);
		// A zero-length frame is enough to place the character on the active path, so x is 100
		// times the level, e.g. 300 for level 3.
		Frame(0);
		Assert.Equal(100f * level, run.character.position.x);
	}

	[Theory]
	[InlineData("paused")]
	[InlineData("game over")]
	[InlineData("results")]
	public void NothingMovesAndTheButtonsHideWhilePausedAfterGameOverOrOnTheResults(string state)
	{
		PauseController_Script.paused = state == "paused";
		Horse_Run.IsGameOver = state == "game over";
		IsGameOverTrigger.isHurdelCollide = Horse_Run.IsGameOver;
		Horse_Run.IsCongrulations = state == "results";
		// A ten-second frame would move a running character, so an unchanged zero position shows
		// the frame was skipped.
		Frame(10);
		Assert.Equal(Vector3.zero, run.character.position);
		Assert.All(new[] { run.PushTexture, run.PushTexture_Clicker, run.EasyTexture, run.EasyTexture_Clicker }, t => Assert.False(t.enabled));
	}

	[Fact]
	public void HoldingPushStepsTheSpeedOncePerPressAndShowsThePressedImage()
	{
		// The point (650, 70) is taken to lie on the Push button, as the pressed-image check
		// confirms.
		Input.mousePosition = new Vector3(650, 70, 0);
		Input.mouseButtonsHeld.Add(0);
		Frame(0);
		// Two frames with the button still held step the speed only once, one 0.0015 step from
		// 0.015 to 0.0165, and progress becomes 0.5.
		Frame(0);
		Assert.Equal((0.0165f, 0.5f), (Speed, run.progress));
		Assert.True(run.PushTexture_Clicker.enabled && !run.PushTexture.enabled);
		Input.mouseButtonsHeld.Clear();
		Frame(0);
		Assert.True(run.PushTexture.enabled && !run.PushTexture_Clicker.enabled);
		Assert.Equal(0.5f, run.progress);
	}

	[Fact]
	public void EasyStepsDownByTouchAndMapsSpeedToProgress()
	{
		// A touch alone presses Easy: speed steps down from 0.015 to 0.0135 and progress reads
		// 0.3.
		Input.touches = new[] { new Touch { position = new Vector2(30, 30) } };
		Frame(0);
		Assert.Equal((0.0135f, 0.3f), (Speed, run.progress));
		Assert.True(run.EasyTexture_Clicker.enabled && !run.EasyTexture.enabled);
	}

	[Fact]
	public void PushAndEasyStopAtTheirGates()
	{
		// Twenty Easy presses run past the lower gate, so speed stops three steps below 0.015 at
		// 0.0105 with progress 0.2.
		Press(run.EasyTexture, 20);
		Assert.Equal((0.0105f, 0.2f), (Speed, run.progress));
		// Ten Push presses reach the top, which must be at least 0.024, six steps above 0.015; one
		// more press leaves speed unchanged and progress at 1.
		Press(run.PushTexture, 10);
		float top = Speed;
		Press(run.PushTexture);
		Assert.Equal((top, 1f), (Speed, run.progress));
		Assert.True(top >= 0.024f);
	}

	[Fact]
	public void TheGizmoDrawsTheActiveLevelsPathAndNoneWithoutALevel()
	{
		run.controlPath2 = Path(200);
		Horse_Run.isLevel1 = false;
		// With no level flag set, the gizmo writes nothing to Output.
		Send("OnDrawGizmos", run);
		Assert.DoesNotContain("Gizmos", Output);
		Horse_Run.isLevel2 = true;
		Send("OnDrawGizmos", run);
		// The blue line from (200, 1, 0) to (200, 1, 10) is the level 2 path.
		Assert.Contains("Gizmos.DrawLine (200.00, 1.00, 0.00)", Output);
		Assert.Contains("(200.00, 1.00, 10.00) RGBA(0, 0, 1, 1)", Output);
	}

	[Fact]
	public void TheCameraEasesToAboveAndBehindTheCharacter()
	{
		run.character.position = new Vector3(10, 0, 10);
		Time.deltaTime = 0.45f;
		// MoveCamera is sent directly instead of through Frame, so only one camera step of 0.45
		// seconds runs.
		Send("MoveCamera", run);
		Assert.Equal("(5.00, 135.68, 0.00)", Camera.main.transform.position.ToString());
	}

	[Fact]
	public void StickToFollowsItsTargetOrStaysPinnedWhileDisabled()
	{
		stickTo stick = Make<stickTo>("shadow");
		stick.transform.parent = run.character;
		stick.transform.localPosition = new Vector3(1, 0, 0);
		// Although parented under the character with a local offset, the object snaps to the world
		// position of its target r on Update.
		stick.r = run.controlPath[1];
		Send("Start", stick);
		Send("Update", stick);
		Assert.Equal(run.controlPath[1].position, stick.transform.position);
		stick.disabled = true;
		Send("Update", stick);
		// While disabled, Update leaves the local offset set before Start untouched.
		Assert.Equal(new Vector3(1, 0, 0), stick.transform.localPosition);
	}

	[Fact]
	public void TheLoadingSpriteShowsTheSheetCellForTheTime()
	{
		AnimateLoadingSprite sprite = Make<AnimateLoadingSprite>("loading");
		Material sheet = sprite.gameObject.AddComponent<Renderer>().material;
		// The 0.25 scale means the sheet is cut into a 4 by 4 grid, and at time 2.35 the expected
		// cell offset is (0.75, 0.5).
		Time.time = 2.35f;
		Send("Update", sprite);
		Assert.Equal((new Vector2(0.75f, 0.5f), new Vector2(0.25f, 0.25f)), (sheet.GetTextureOffset("_MainTex"), sheet.GetTextureScale("_MainTex")));
	}
}
