using UnityEngine;

/// <summary>
/// Plays the menu music; MenuMusic sends soundVolumeInc and soundVolumeDec to turn it up and down.
/// </summary>
[System.Serializable]
public class StartUpSoundController_Script : MonoBehaviour
{
	void soundVolumeInc ()
	{
		audio.volume = 1;
	}

	void soundVolumeDec ()
	{
		audio.volume = 0;
	}
}
