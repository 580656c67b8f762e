/*
 * Lets the player switch menu music on or off with a GUITexture button. The choice is saved in
 * PlayerPrefs under "music" and kept in the static is_Music_On, which other scripts can read.
 * Start seeds the preference on first run, sets the volume through a StartUpSoundController_Script
 * found in the scene, and shows the matching texture. Touches are handled in Update, while
 * OnMouseUp toggles only on platforms that IsMobile does not report as mobile.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuMusic : MonoBehaviour
{
	public GUITexture menuSound;

	public Texture2D[] Sound_tex_on;

	public Texture2D[] Sound_tex_off;

	[NonSerialized]
	public static bool is_Music_On;

	public AudioClip click;

	[NonSerialized]
	public static bool is_touch_on_btn;

	public StartUpSoundController_Script startUpSoundController;

	public virtual void Start()
	{
		// The controller is looked up once here and reused by every later toggle to raise or lower
		// the volume with SendMessage.
		startUpSoundController = (StartUpSoundController_Script)FindObjectOfType(typeof(StartUpSoundController_Script));
		// GetInt returns 0 for a missing key, so only a fresh install enters this branch. It sets
		// the flag so this runs once and leaves music on by default.
		if (0 == PlayerPrefs.GetInt("is_first_music"))
		{
			PlayerPrefs.SetInt("is_first_music", 1);
			PlayerPrefs.SetInt("music", 1);
			is_Music_On = true;
		}
		// Any stored value other than 1 counts as off.
		if (1 == PlayerPrefs.GetInt("music"))
		{
			is_Music_On = true;
			startUpSoundController.SendMessage("soundVolumeInc");
		}
		else
		{
			is_Music_On = false;
			startUpSoundController.SendMessage("soundVolumeDec");
		}
		if (is_Music_On)
		{
			Debug.Log("music on");
			menuSound.texture = Sound_tex_on[0];
		}
		else
		{
			Debug.Log("music off");
			menuSound.texture = Sound_tex_off[0];
		}
	}

	public virtual void Update()
	{
		if (0 < Input.touchCount)
		{
			// Each touch that begins inside the button flips the state, so two touches starting on
			// it in the same frame cancel out.
			foreach (Touch touch in Input.touches)
			{
				if (TouchPhase.Began == touch.phase && menuSound.HitTest(touch.position))
				{
					// The state is cleared before the texture check, so the off texture is chosen.
					if (is_Music_On)
					{
						is_Music_On = false;
						startUpSoundController.SendMessage("soundVolumeDec");
						if (is_Music_On)
						{
							Debug.Log("sound on selector");
							menuSound.texture = Sound_tex_on[0];
						}
						else
						{
							Debug.Log("sound off selector");
							menuSound.texture = Sound_tex_off[0];
						}
						if (is_Music_On)
						{
							audio.PlayOneShot(click);
						}
						PlayerPrefs.SetInt("music", 0);
					}
					else
					{
						// The state is set first so the on texture is chosen, and the preference
						// is saved before the volume is raised.
						is_Music_On = true;
						if (is_Music_On)
						{
							menuSound.texture = Sound_tex_on[0];
						}
						else
						{
							menuSound.texture = Sound_tex_off[0];
						}
						PlayerPrefs.SetInt("music", 1);
						startUpSoundController.SendMessage("soundVolumeInc");
					}
				}
			}
		}
	}

	public virtual void OnMouseEnter()
	{
		if (is_Music_On)
		{
			Debug.Log("sound on selector");
			menuSound.texture = Sound_tex_on[0];
		}
		else
		{
			Debug.Log("sound off selector");
			menuSound.texture = Sound_tex_off[0];
		}
	}

	public virtual void OnMouseDown()
	{
		if (is_Music_On)
		{
			Debug.Log("sound on selector");
			menuSound.texture = Sound_tex_on[0];
		}
		else
		{
			Debug.Log("sound off selector");
			menuSound.texture = Sound_tex_off[0];
		}
	}

	public virtual void OnMouseUp()
	{
		// This toggles only on platforms that IsMobile does not report as mobile, because on
		// Android and iPhone the touch loop in Update does the toggling.
		if (!IsMobile() && is_Music_On)
		{
			is_Music_On = false;
			startUpSoundController.SendMessage("soundVolumeDec");
			menuSound.texture = Sound_tex_off[0];
			audio.PlayOneShot(click);
			PlayerPrefs.SetInt("music", 0);
		}
		else if (!IsMobile() && !is_Music_On)
		{
			is_Music_On = true;
			menuSound.texture = Sound_tex_on[0];
			PlayerPrefs.SetInt("music", 1);
			startUpSoundController.SendMessage("soundVolumeInc");
		}
	}

	/// <summary>
	/// Only the Android and iPhone players count as mobile, so the editor and every other platform
	/// take the mouse path.
	/// </summary>
	public virtual bool IsMobile()
	{
		bool result = RuntimePlatform.Android == Application.platform;
		if (!result)
		{
			result = RuntimePlatform.IPhonePlayer == Application.platform;
		}
		return result;
	}

	public virtual void Main()
	{
	}

	/// <summary>
	/// Both flags start false until Start reads the saved preference.
	/// </summary>
	static MenuMusic()
	{
		is_Music_On = false;
		is_touch_on_btn = false;
	}
}
