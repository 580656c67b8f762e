/*
 * Lets the player switch sound effects on or off with a GUITexture button. The choice is saved in
 * PlayerPrefs under "sound" and kept in the static is_Sound_On. Start seeds the preference on
 * first run and shows the matching texture. Update flips the state on touch, and OnMouseUp does so
 * only on platforms that IsMobile does not report as mobile. The hover handlers refresh the
 * texture from the current state.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuSound : MonoBehaviour
{
	public GUITexture menuSound;

	public Texture2D[] Sound_tex_on;

	public Texture2D[] Sound_tex_off;

	[NonSerialized]
	public static bool is_Sound_On;

	public AudioClip click;

	[NonSerialized]
	public static bool is_touch_on_btn;

	public virtual void Start()
	{
		// A missing key reads as 0, so the first launch saves sound as on and sets the flag so
		// this seeding runs only once.
		if (0 == PlayerPrefs.GetInt("is_first_sound"))
		{
			PlayerPrefs.SetInt("is_first_sound", 1);
			PlayerPrefs.SetInt("sound", 1);
			is_Sound_On = true;
		}
		if (1 == PlayerPrefs.GetInt("sound"))
		{
			is_Sound_On = true;
		}
		else
		{
			is_Sound_On = false;
		}
		if (is_Sound_On)
		{
			Debug.Log("sound on");
			menuSound.texture = Sound_tex_on[0];
		}
		else
		{
			Debug.Log("sound on");
			menuSound.texture = Sound_tex_off[0];
		}
	}

	public virtual void Update()
	{
		if (0 < Input.touchCount)
		{
			foreach (Touch touch in Input.touches)
			{
				// Every touch that begins on the button toggles the state, so simultaneous touches
				// can cancel each other.
				if (TouchPhase.Began == touch.phase && menuSound.HitTest(touch.position))
				{
					if (is_Sound_On)
					{
						is_Sound_On = false;
						if (is_Sound_On)
						{
							Debug.Log("sound on selector");
							menuSound.texture = Sound_tex_on[0];
						}
						else
						{
							Debug.Log("sound off selector");
							menuSound.texture = Sound_tex_off[0];
						}
						if (is_Sound_On)
						{
							audio.PlayOneShot(click);
						}
						PlayerPrefs.SetInt("sound", 0);
					}
					else
					{
						is_Sound_On = true;
						if (is_Sound_On)
						{
							menuSound.texture = Sound_tex_on[0];
						}
						else
						{
							menuSound.texture = Sound_tex_off[0];
						}
						PlayerPrefs.SetInt("sound", 1);
					}
				}
			}
		}
	}

	/// <summary>
	/// Entering also plays the click when sound is on.
	/// </summary>
	public virtual void OnMouseEnter()
	{
		if (is_Sound_On)
		{
			Debug.Log("sound on selector");
			menuSound.texture = Sound_tex_on[0];
		}
		else
		{
			Debug.Log("sound off selector");
			menuSound.texture = Sound_tex_off[0];
		}
		if (is_Sound_On)
		{
			audio.PlayOneShot(click);
		}
	}

	public virtual void OnMouseExit()
	{
		if (is_Sound_On)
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
		// On Android and iPhone this does nothing, leaving touches to Update. The click plays only
		// when switching off.
		if (!IsMobile() && is_Sound_On)
		{
			is_Sound_On = false;
			menuSound.texture = Sound_tex_off[0];
			audio.PlayOneShot(click);
			PlayerPrefs.SetInt("sound", 0);
		}
		else if (!IsMobile() && !is_Sound_On)
		{
			is_Sound_On = true;
			menuSound.texture = Sound_tex_on[0];
			PlayerPrefs.SetInt("sound", 1);
		}
	}

	/// <summary>
	/// Only the Android and iPhone players return true.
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
	/// The flags stay false until Start loads the preference.
	/// </summary>
	static MenuSound()
	{
		is_Sound_On = false;
		is_touch_on_btn = false;
	}
}
