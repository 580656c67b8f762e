using UnityEngine;

/// <summary>
/// The run's shared state: whether it has started or ended, the chosen level, and the results
/// the end screens show.
/// </summary>
[System.Serializable]
public class Horse_Run : MonoBehaviour
{
	public static bool gameStart;
	public static bool IsGameOver;
	public static bool IsCongrulations;
	public static bool GameOverGUI;
	public static bool isLevel1;
	public static bool isLevel2;
	public static bool isLevel3;
	public static bool isLevel4;
	public static int minutes;
	public static int seconds;
	public static int isFalutValue;
	public static int currentCash;
}
