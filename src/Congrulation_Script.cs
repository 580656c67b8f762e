/*
 * Draws the level-complete screen while Horse_Run.IsCongrulations is set. It freezes time, shows
 * Horse_Run's run time, isFalutValue and currentCash, and offers replay, home and next-level
 * buttons. Layout uses a 1024x768 reference that GUI.matrix scales to the screen, and the matrix
 * is restored afterwards. Clicks only set flags, and the same OnGUI pass acts on them: it restores
 * time scale, clears IsCongrulations and loads a scene. After any choice, isTrueGUI keeps a
 * full-screen loading texture drawn and sets Horse_Run.GameOverGUI.
 */
using System;
using UnityEngine;

[Serializable]
public class Congrulation_Script : MonoBehaviour
{
    private float originalWidth;
    private float originalHeight;
    private Vector3 scale;
    public GUISkin skin;
    public GUIStyle bestScoreLbl;
    public bool replay;
    public bool called_mainMenu;
    public bool Called_NextLevel;
    public Texture LoadingTexture;
    public bool isTrueGUI;
    public StartUpSoundController_Script startUpSoundController;
    public GameObject Inter;
    public bool PauseGameplayMusic;
    public bool hzFlag;

    public Congrulation_Script()
    {
        originalWidth = 1024f;
        originalHeight = 768f;
        hzFlag = true;
    }

    public virtual void Start()
    {
        isTrueGUI = false;
        PauseGameplayMusic = false;
        startUpSoundController = (StartUpSoundController_Script)FindObjectOfType(typeof(StartUpSoundController_Script));
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        // The scale factors map design coordinates to the real screen. A 2048x1536 screen gives
        // (2, 2).
        scale.x = Screen.width / originalWidth;
        scale.y = Screen.height / originalHeight;
        scale.z = 1;
        // The previous matrix is kept so it can be put back at the end of OnGUI.
        Matrix4x4 matrix = GUI.matrix;
        GUI.skin = skin;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
        GUI.skin.button.fontSize = 30;
        if (Horse_Run.IsCongrulations)
        {
            // hzFlag limits the PlayerPrefs write to once per instance instead of once per OnGUI
            // call.
            if (hzFlag)
            {
                PlayerPrefs.SetString("U", "T");
                hzFlag = false;
            }
            // Zero time scale freezes gameplay while this screen shows. Every exit path sets it
            // back to 1 before loading a scene.
            Time.timeScale = 0f;
            GUI.Box(new Rect(0f, 0f, originalWidth, originalHeight), string.Empty);
            // Minutes have no padding and seconds are padded to two digits, so 3 and 7 give 3:07.
            string text = string.Format("{0:0}:{1:00}", Horse_Run.minutes, Horse_Run.seconds);
            GUI.Label(new Rect(scale.x + 325, scale.y + 280, 500f, 90f), string.Empty + text);
            GUI.Label(new Rect(scale.x + 325, scale.y + 430, 500f, 90f), string.Empty + Horse_Run.isFalutValue);
            GUI.Label(new Rect(scale.x + 325, scale.y + 580, 500f, 90f), string.Empty + Horse_Run.currentCash);
            if (GUI.Button(new Rect(515f, 200f, 217f, 55f), string.Empty, GUI.skin.GetStyle("Replay")))
            {
                replay = true;
            }
            if (GUI.Button(new Rect(515f, 320f, 217f, 55f), string.Empty, GUI.skin.GetStyle("Home")))
            {
                called_mainMenu = true;
            }
            if (GUI.Button(new Rect(515f, 400f, 217f, 55f), string.Empty, GUI.skin.GetStyle("Next")))
            {
                Called_NextLevel = true;
            }
            if (replay)
            {
                Time.timeScale = 1f;
                Application.LoadLevel("GamePlayScene");
                replay = false;
                Horse_Run.IsCongrulations = false;
                isTrueGUI = true;
            }
            if (called_mainMenu)
            {
                Time.timeScale = 1f;
                Application.LoadLevel("MainMenu_3D_Scene");
                called_mainMenu = false;
                Horse_Run.IsCongrulations = false;
                isTrueGUI = true;
            }
            if (Called_NextLevel)
            {
                // Exactly one level flag moves up one step. From level 4, or with no flag set,
                // nothing changes and level select loads with the flags as they are.
                if (Horse_Run.isLevel1)
                {
                    Horse_Run.isLevel1 = false;
                    Horse_Run.isLevel2 = true;
                    Horse_Run.isLevel3 = false;
                    Horse_Run.isLevel4 = false;
                }
                else if (Horse_Run.isLevel2)
                {
                    Horse_Run.isLevel1 = false;
                    Horse_Run.isLevel2 = false;
                    Horse_Run.isLevel3 = true;
                    Horse_Run.isLevel4 = false;
                }
                else if (Horse_Run.isLevel3)
                {
                    Horse_Run.isLevel1 = false;
                    Horse_Run.isLevel2 = false;
                    Horse_Run.isLevel3 = false;
                    Horse_Run.isLevel4 = true;
                }
                Time.timeScale = 1f;
                Application.LoadLevel("Select_Level");
                replay = false;
                Horse_Run.IsCongrulations = false;
                isTrueGUI = true;
                Called_NextLevel = false;
            }
        }
        // isTrueGUI is never cleared here, so once set, the loading texture is drawn on every
        // later OnGUI call of this instance.
        if (isTrueGUI)
        {
            GUI.DrawTexture(new Rect(0f, 0f, originalWidth, originalHeight), LoadingTexture);
            if (!Horse_Run.GameOverGUI)
            {
                Horse_Run.GameOverGUI = true;
            }
        }
        GUI.matrix = matrix;
    }

    public virtual void Main()
    {
    }
}
