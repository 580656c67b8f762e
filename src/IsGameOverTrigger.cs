using UnityEngine;

[System.Serializable]
public class IsGameOverTrigger : MonoBehaviour
{
	// Set once the character hits a hurdle; the run stops moving.
	public static bool isHurdelCollide;
}
