/*
 * Moves a character along one of four iTween paths, chosen by Horse_Run's level flags. Push and
 * ease buttons change its speed, and a vertical bar shows that speed. Update polls touches and the
 * mouse, then DetectKeys advances pathPosition, FindFloorAndRotation samples the path and raycasts
 * to the floor, and MoveCharacter places the character there. LateUpdate turns speed into the bar
 * fill that OnGUI draws. Input, movement and bar drawing run only after the game starts and while
 * no hurdle collision, pause or congratulations is active. When paused, game over or
 * congratulating, all four button textures are hidden.
 */
using System;
using UnityEngine;

[Serializable]
public class Controller_MainMenu : MonoBehaviour
{
    public Transform[] controlPath;
    public Transform[] controlPath2;
    public Transform[] controlPath3;
    public Transform[] controlPath4;
    public Transform character;
    private float pathPosition;
    private RaycastHit hit;
    private float speed;
    private float rayLength;
    private string characterDirection;
    private Vector3 floorPosition;
    private float lookAheadAmount;
    private float ySpeed;
    private float gravity;
    private float jumpForce;
    private uint jumpState;
    private float originalWidth;
    private float originalHeight;
    private Vector3 scale;
    public GUITexture PushTexture;
    public GUITexture PushTexture_Clicker;
    public GUITexture EasyTexture;
    public GUITexture EasyTexture_Clicker;
    public GameObject obj;
    public bool pushBtn;
    public bool easyBtn;
    public bool isPush;
    public bool isEasy;
    public GUISkin skin;
    public Vector3 coordinateOnPath;
    public Vector3 lookTarget;
    public float progress;
    public Vector2 posProgressBarEmpty;
    public Vector2 posProgressBarFull;
    public Vector2 size;
    public Texture2D progressBarEmpty;
    public Texture2D progressBarFull;

    public Controller_MainMenu()
    {
        rayLength = 5;
        lookAheadAmount = 0.01f;
        gravity = 0.65f;
        jumpForce = 0.45f;
        originalWidth = 768f;
        originalHeight = 1024f;
        posProgressBarEmpty = new Vector2(20f, 576f);
        posProgressBarFull = new Vector2(20f, 978.4f);
        size = new Vector2(36f, 400f);
    }

    public virtual void OnDrawGizmos()
    {
        if (Horse_Run.isLevel1)
        {
            iTween.DrawPath(controlPath, Color.blue);
        }
        else if (Horse_Run.isLevel2)
        {
            iTween.DrawPath(controlPath2, Color.blue);
        }
        else if (Horse_Run.isLevel3)
        {
            iTween.DrawPath(controlPath3, Color.blue);
        }
        else
        {
            if (Horse_Run.isLevel4)
            {
                iTween.DrawPath(controlPath4, Color.blue);
            }
        }
    }

    public virtual void Start()
    {
        // Child objects go on layer 2, Unity's Ignore Raycast layer, so the default-mask floor
        // raycast does not hit them.
        foreach (Transform child in character.transform)
        {
            child.gameObject.layer = 2;
        }
        // A starting speed of 0.015 matches the starting fill of 0.4, which progressBarControll
        // also gives for speeds between 0.014 and 0.0154.
        speed = 0.015f;
        progress = 0.4f;
        isPush = false;
        isEasy = false;
    }

    public virtual void OnGUI()
    {
        if (Horse_Run.gameStart && !IsGameOverTrigger.isHurdelCollide && !PauseController_Script.paused && !Horse_Run.IsCongrulations)
        {
            scale.x = Screen.width / originalWidth;
            scale.y = Screen.height / originalHeight;
            scale.z = 1;
            Matrix4x4 matrix = GUI.matrix;
            GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
            GUI.skin.button.fontSize = 30;
            GUI.skin = skin;
            GUI.DrawTexture(new Rect(posProgressBarEmpty.x, posProgressBarEmpty.y, size.x, size.y), progressBarEmpty);
            // A negative height draws the full bar upward from its bottom edge at y 978.4. A
            // progress of 0.4 fills 160 of the 400 units.
            GUI.DrawTexture(new Rect(posProgressBarFull.x, posProgressBarFull.y, size.x, -size.y * Mathf.Clamp01(progress)), progressBarFull);
            GUI.matrix = matrix;
        }
    }

    public virtual void MovementControl(Vector2 position)
    {
        // GetScreenRect and touch or mouse positions share screen-pixel space, so the GUI scale
        // matrix plays no part here.
        if (PushTexture.GetScreenRect().Contains(position))
        {
            pushBtn = true;
        }
        if (EasyTexture.GetScreenRect().Contains(position))
        {
            easyBtn = true;
        }
    }

    public virtual void Update()
    {
        if (Horse_Run.gameStart && !IsGameOverTrigger.isHurdelCollide && !PauseController_Script.paused && !Horse_Run.IsCongrulations)
        {
            // Both flags are cleared each frame and set again only if a touch or the held left
            // mouse button is over the button, so they mean held this frame.
            pushBtn = false;
            easyBtn = false;
            for (int i = 0; i < Input.touchCount; i++)
            {
                MovementControl(Input.touches[i].position);
            }
            if (Input.GetMouseButton(0))
            {
                MovementControl(Input.mousePosition);
            }
            if (pushBtn)
            {
                PushTexture.enabled = false;
                PushTexture_Clicker.enabled = true;
                // isPush latches after one step, so a held press raises speed by 0.0015 only once.
                // Repeated presses stop adding once speed is no longer below 0.024.
                if (!isPush && speed >= 0.01f && speed < 0.024f)
                {
                    speed += 0.0015f;
                    isPush = true;
                    print("speed" + speed);
                }
            }
            else
            {
                PushTexture.enabled = true;
                PushTexture_Clicker.enabled = false;
                isPush = false;
            }
            if (easyBtn)
            {
                EasyTexture.enabled = false;
                EasyTexture_Clicker.enabled = true;
                // Easing works like pushing: one 0.0015 step per press, only while speed is above
                // 0.011. From 0.015 it drops to 0.0135, 0.012, then about 0.0105.
                if (!isEasy && speed > 0.011f && speed <= 0.025f)
                {
                    speed -= 0.0015f;
                    isEasy = true;
                    print("speed" + speed);
                }
            }
            else
            {
                EasyTexture.enabled = true;
                EasyTexture_Clicker.enabled = false;
                isEasy = false;
            }
            DetectKeys();
            FindFloorAndRotation();
            MoveCharacter();
        }
        // During normal play the method returns here, leaving the textures as set above. Otherwise
        // all four are hidden.
        if (!PauseController_Script.paused && !Horse_Run.IsGameOver && !Horse_Run.IsCongrulations)
        {
            return;
        }
        PushTexture.enabled = false;
        PushTexture_Clicker.enabled = false;
        EasyTexture.enabled = false;
        EasyTexture_Clicker.enabled = false;
    }

    public virtual void LateUpdate()
    {
        progressBarControll();
    }

    public virtual void DetectKeys()
    {
        print("speed" + speed);
        characterDirection = "forward";
        // pathPosition only grows and is wrapped by % 1 later, so the character loops the path.
        // Speed is path fraction per second, so at 0.015 a lap takes about 67 seconds.
        pathPosition += Time.deltaTime * speed;
    }

    public virtual void FindFloorAndRotation()
    {
        // t is the loop position in the 0 to 1 range that iTween.PointOnPath samples.
        float t = pathPosition % 1;
        if (Horse_Run.isLevel1)
        {
            coordinateOnPath = iTween.PointOnPath(controlPath, t);
            if (characterDirection == "forward")
            {
                // The look target is 0.01 of the path ahead of the character, so LookAt turns it
                // along the path.
                lookTarget = iTween.PointOnPath(controlPath, t + lookAheadAmount);
            }
            else
            {
                lookTarget = iTween.PointOnPath(controlPath, t - lookAheadAmount);
            }
        }
        else if (Horse_Run.isLevel2)
        {
            coordinateOnPath = iTween.PointOnPath(controlPath2, t);
            if (characterDirection == "forward")
            {
                lookTarget = iTween.PointOnPath(controlPath2, t + lookAheadAmount);
            }
            else
            {
                lookTarget = iTween.PointOnPath(controlPath2, t - lookAheadAmount);
            }
        }
        else if (Horse_Run.isLevel3)
        {
            coordinateOnPath = iTween.PointOnPath(controlPath3, t);
            if (characterDirection == "forward")
            {
                lookTarget = iTween.PointOnPath(controlPath3, t + lookAheadAmount);
            }
            else
            {
                lookTarget = iTween.PointOnPath(controlPath3, t - lookAheadAmount);
            }
        }
        else if (Horse_Run.isLevel4)
        {
            coordinateOnPath = iTween.PointOnPath(controlPath4, t);
            if (characterDirection == "forward")
            {
                lookTarget = iTween.PointOnPath(controlPath4, t + lookAheadAmount);
            }
            else
            {
                lookTarget = iTween.PointOnPath(controlPath4, t - lookAheadAmount);
            }
        }
        character.LookAt(lookTarget);
        float y = character.eulerAngles.y;
        // Pitch and roll are zeroed, keeping only yaw, so the character stays upright where the
        // path climbs or falls.
        character.eulerAngles = new Vector3(0, y, 0);
        // If the 5-unit downward ray misses, floorPosition keeps its last value and MoveCharacter
        // leaves the character where it was.
        if (Physics.Raycast(coordinateOnPath, -Vector3.up, out hit, rayLength))
        {
            Debug.DrawRay(coordinateOnPath, -Vector3.up * hit.distance);
            floorPosition = hit.point;
        }
    }

    public virtual void MoveCharacter()
    {
        character.position = new Vector3(floorPosition.x, floorPosition.y - 19.62792f, floorPosition.z);
        if (character.position.y < floorPosition.y)
        {
            character.position = new Vector3(floorPosition.x, floorPosition.y, floorPosition.z);
        }
    }

    public virtual void progressBarControll()
    {
        // While pushing, fill rises in 0.1 steps from 0.3 at speed 0.0125 to 1 at 0.022 or more.
        // Below 0.0125 it is unchanged. For example, speed 0.018 gives 0.6.
        if (pushBtn)
        {
            if (speed >= 0.022f)
            {
                progress = 1f;
            }
            else if (speed >= 0.0214f)
            {
                progress = 0.9f;
            }
            else if (speed >= 0.02f)
            {
                progress = 0.8f;
            }
            else if (speed >= 0.0185f)
            {
                progress = 0.7f;
            }
            else if (speed >= 0.017f)
            {
                progress = 0.6f;
            }
            else if (speed >= 0.0155f)
            {
                progress = 0.5f;
            }
            else if (speed >= 0.014f)
            {
                progress = 0.4f;
            }
            else
            {
                if (speed >= 0.0125f)
                {
                    progress = 0.3f;
                }
            }
        }
        // Easing uses its own upper thresholds, from 0.2 at or below 0.0125 up to 1 at up to
        // 0.0245. If both flags are set, this later assignment wins, and with neither set,
        // progress keeps its last value. Speed 0.0135 gives 0.3.
        if (!easyBtn)
        {
            return;
        }
        if (speed <= 0.0125f)
        {
            progress = 0.2f;
        }
        else if (speed <= 0.014f)
        {
            progress = 0.3f;
        }
        else if (speed <= 0.0154f)
        {
            progress = 0.4f;
        }
        else if (speed <= 0.017f)
        {
            progress = 0.5f;
        }
        else if (speed <= 0.0185f)
        {
            progress = 0.6f;
        }
        else if (speed <= 0.02f)
        {
            progress = 0.7f;
        }
        else if (speed <= 0.0215f)
        {
            progress = 0.8f;
        }
        else if (speed <= 0.023f)
        {
            progress = 0.9f;
        }
        else
        {
            if (speed <= 0.0245f)
            {
                progress = 1f;
            }
        }
    }

    public virtual void MoveCamera()
    {
        // Eases the main camera toward a point 5 units behind the character on z, at a fixed
        // height of 135.6801, with a time value of 0.9.
        iTween.MoveUpdate(Camera.main.gameObject, new Vector3(character.position.x, 135.6801f, character.position.z - 5), 0.9f);
    }

    public virtual void Main()
    {
    }
}
