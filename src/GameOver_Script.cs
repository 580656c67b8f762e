/*
 * Draws the game-over panel through immediate-mode GUI once Horse_Run reports the game is over,
 * showing elapsed time, a fault value and cash, and offering replay or a return to the main menu.
 * Layout is authored for 1024 by 768 and scaled to the screen through GUI.matrix. Either button
 * restores normal time, loads a scene, clears the game-over flag and switches to drawing a
 * full-screen loading texture.
 */
using UnityEngine;

[System.Serializable]
public class GameOver_Script : MonoBehaviour
{

	

	private float originalWidth = 1024f;
	private float originalHeight = 768f;
	private Vector3 scale;
	public GUISkin skin;
	public GUIStyle bestScoreLbl;

	public bool replay;
	public bool called_mainMenu;
	public bool called_Fb;
	public Texture LoadingTexture;
	public bool isTrueGUI;
	public StartUpSoundController_Script startUpSoundController;
	public bool PauseGameplayMusic;

	public bool hzFlag = true;
	
	
	void Start ()
	{
		isTrueGUI = false;
		PauseGameplayMusic = false;
		
		startUpSoundController = (StartUpSoundController_Script)FindObjectOfType (typeof(StartUpSoundController_Script));
	}


	void Update ()
	{
	
	}

	void OnGUI ()
	{
		
		scale.x = Screen.width / originalWidth;
		scale.y = Screen.height / originalHeight;
		scale.z = 1;
		var svMat = GUI.matrix;
		GUI.skin = skin;
		// Scales the 1024 by 768 layout to the real screen; on a 2048 by 1536 screen scale is 2 on
		// both axes. The previous matrix is restored at the end of OnGUI.
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);
		
		GUI.skin.button.fontSize = 30;
		
		if (Horse_Run.IsGameOver) {
			// Freezes gameplay while the panel shows; both button paths set it back to 1 because
			// timeScale is global and would stay 0 in the next scene.
			Time.timeScale = 0;
			GUI.Box (new Rect (0, 0, originalWidth, originalHeight), string.Empty);
			// Minutes 3 and seconds 7 give "3:07".
			string str = string.Format ("{0:0}:{1:00}", Horse_Run.minutes, Horse_Run.seconds);
			GUI.Label (new Rect (scale.x + 325, scale.y + 280, 500, 90), string.Empty + str);
		
			GUI.Label (new Rect (scale.x + 325, scale.y + 430, 500, 90), string.Empty + Horse_Run.isFalutValue);
			GUI.Label (new Rect (scale.x + 325, scale.y + 580, 500, 90), string.Empty + Horse_Run.currentCash);

			// hzFlag makes the "H" key be written only once per game over rather than on every GUI
			// pass.
			if (hzFlag) {
				PlayerPrefs.SetString ("H", "T");
				hzFlag = false;
			}

			if (IsLevelCompleteTrigger.isLevelCompleteCollide)
				GUI.Box (new Rect (540, 400, 330, 190), string.Empty, GUI.skin.GetStyle ("GO_Instruction"));

			#region button's

			if (GUI.Button (new Rect (515, 200, 217, 55), string.Empty, GUI.skin.GetStyle ("Replay")))
				replay = true;
			if (GUI.Button (new Rect (515, 320, 217, 55), string.Empty, GUI.skin.GetStyle ("Home")))
				called_mainMenu = true;


			if (replay) {

				if (PlayerPrefs.GetInt ("IsMusicBtn") == 1) {


				}

				Time.timeScale = 1;

				Application.LoadLevel ("LoadingScene");
				replay = false;
				// Clearing IsGameOver stops the panel being drawn again, and isTrueGUI switches to
				// the loading image below.
				Horse_Run.IsGameOver = false;
				isTrueGUI = true;
			}

			if (called_mainMenu) {

				if (PlayerPrefs.GetInt ("IsMusicBtn") == 1) {
				}

				Time.timeScale = 1;



				Application.LoadLevel ("MainMenu_3D_Scene");
				called_mainMenu = false;
				Horse_Run.IsGameOver = false;
				isTrueGUI = true;	
			}
			if (!PauseGameplayMusic)
				PauseGameplayMusic = true;

			#endregion button's
	
		}

		if (isTrueGUI) {
			GUI.DrawTexture (new Rect (0, 0, originalWidth, originalHeight), LoadingTexture);
			if (!Horse_Run.GameOverGUI)
				Horse_Run.GameOverGUI = true;
		}
		GUI.matrix = svMat;
	}



}
