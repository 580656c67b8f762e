using UnityEngine;

[System.Serializable]
public class IsLevelCompleteTrigger : MonoBehaviour
{
	// Set once the character reaches the finish; the game-over screen then shows its instruction box.
	public static bool isLevelCompleteCollide;
}
