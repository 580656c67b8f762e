/*
 * xUnit builds one Host per test, so its constructor resets the process-wide statics before each
 * test body. A derived constructor runs afterwards and can set values on top. Dispose restores the
 * console and destroys what Make built. Tests run one at a time because they share these statics
 * and the redirected Console.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the engine's part for one test: a fresh scene, cleared input, prefs and game state, and
/// the printed output captured.
/// </summary>
public abstract class Host : IDisposable
{
	private readonly TextWriter console = Console.Out;
	private readonly StringWriter output = new StringWriter();

	protected Host()
	{
		Console.SetOut(output);
		foreach (Type type in new[] { typeof(Horse_Run), typeof(IsGameOverTrigger), typeof(IsLevelCompleteTrigger), typeof(PauseController_Script), typeof(GallaryCar) })
			foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
				field.SetValue(null, Activator.CreateInstance(field.FieldType));
		PlayerPrefs.DeleteAll();
		Input.touches = new Touch[0];
		Input.mouseButtonsHeld.Clear();
		Input.mouseButtonsReleased.Clear();
		Input.keysReleased.Clear();
		Application.platform = RuntimePlatform.LinuxPlayer;
		Application.loadedLevelName = null;
		Screen.width = 1024;
		Screen.height = 768;
		Time.timeScale = 1;
	}

	protected string Output { get { return output.ToString(); } }

	public void Dispose()
	{
		Console.SetOut(console);
		Program.Unload();
	}
}
