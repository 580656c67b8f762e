/*
 * Checks the menu's music and sound toggles by sending them Unity messages by name and reading
 * back the saved PlayerPrefs value, the music source's volume and the toggle's texture name. Each
 * test instance builds its own music source and Music toggle through the Program helpers.
 */
using UnityEngine;
using Xunit;
using static Program;

public class MenuTests : Host
{
	private readonly AudioSource music = StartUpSound();
	private readonly MenuMusic toggle = Toggle<MenuMusic>("Music");

	/// <summary>
	/// Bundles the three signs of the music state, so (1, 1f, "Music_on") means saved on, full
	/// volume and the on image in one assertion.
	/// </summary>
	private (int, float, string) Music { get { return (PlayerPrefs.GetInt("music"), music.volume, toggle.menuSound.texture.name); } }

	[Fact]
	public void MusicIsOnAtFirstRunAndAMouseReleaseTurnsItOffAndOn()
	{
		Send("Start", toggle);
		Assert.Equal((1, 1f, "Music_on"), Music);
		Send("OnMouseUp", toggle);
		Assert.Equal((0, 0f, "Music_off"), Music);
		Send("OnMouseUp", toggle);
		Assert.Equal((1, 1f, "Music_on"), Music);
	}

	[Fact]
	public void ALaterStartFollowsTheSavedMusicSetting()
	{
		// Marks the first run as done, so Start follows the stored setting instead of switching
		// music on, which here yields off.
		PlayerPrefs.SetInt("is_first_music", 1);
		Send("Start", toggle);
		Assert.Equal((0, 0f, "Music_off"), Music);
	}

	[Fact]
	public void OnMobileATouchBeganOnTheIconTogglesMusicAndTheMouseDoesNothing()
	{
		Application.platform = RuntimePlatform.IPhonePlayer;
		Send("Start", toggle);
		// On iPhone the mouse release is ignored, so the saved setting stays 1.
		Send("OnMouseUp", toggle);
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		// The touch on the icon at (40, 40) is only Moved and the Began touch lies at (200, 40),
		// so neither toggles and the volume stays 1.
		Input.touches = new[] { new Touch { position = new Vector2(40, 40), phase = TouchPhase.Moved }, new Touch { position = new Vector2(200, 40), phase = TouchPhase.Began } };
		Send("Update", toggle);
		Assert.Equal(1f, music.volume);
		Input.touches = new[] { new Touch { position = new Vector2(40, 40), phase = TouchPhase.Began } };
		Send("Update", toggle);
		Assert.Equal((0, 0f, "Music_off"), Music);
		// The same Began touch is still in Input.touches, so another Update toggles music back on.
		Send("Update", toggle);
		Assert.Equal((1, 1f, "Music_on"), Music);
	}

	[Fact]
	public void SoundEffectsToggleAndHoverClicksOnlyWhileOn()
	{
		MenuSound sound = Toggle<MenuSound>("Sound");
		Send("Start", sound);
		Send("OnMouseEnter", sound);
		Assert.Contains("plays click", Output);
		Send("OnMouseUp", sound);
		Assert.Equal((0, "Sound_off"), (PlayerPrefs.GetInt("sound"), sound.menuSound.texture.name));
		// Remembering the output length lets the next check look only at text written after sound
		// was turned off.
		int before = Output.Length;
		Send("OnMouseEnter", sound);
		Assert.DoesNotContain("plays click", Output.Substring(before));
		Send("OnMouseUp", sound);
		Assert.Equal((1, "Sound_on"), (PlayerPrefs.GetInt("sound"), sound.menuSound.texture.name));
	}
}
