/*
 * Holds one static pause flag; Main and the tests set it, and Host clears it.
 */
using UnityEngine;

[System.Serializable]
public class PauseController_Script : MonoBehaviour
{
	public static bool paused;
}
