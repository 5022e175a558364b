/*
 * Keeps an orthographic camera inside map bounds while the player drags it with the left mouse
 * button, snaps it to the player on right-click, and otherwise tweens it toward a grid position.
 * Init must run first to cache the camera and its helper child; SetCameraMoveLine must then run
 * for each map, because FixLimit and MoveFixCamera clamp against the limits it computes, which
 * stay zero until then. IsMoveCamera is shared state: during a drag MoveFixCamera returns early,
 * so the follow tween does not fight the pointer. The helper's clamped world position becomes the
 * tween target.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 表示鼠标设置的结构体。
/// </summary>
public struct MouseSettings
{
    public int mouseButtonID;
    public float pointerSensitivity;
    public float wheelSensitivity;
    public MouseSettings(int mouseButtonID, float pointerSensitivity, float wheelSensitivity)
    {
        this.mouseButtonID = mouseButtonID;
        this.pointerSensitivity = pointerSensitivity;
        this.wheelSensitivity = wheelSensitivity;
    }
}

public class CameraManager : Singletone<CameraManager>
{
    //视野的限制
    MouseSettings mouseSettings;
    /// <summary>
    /// Found as a child named CameraTempPosition under the main camera; null if that child is
    /// absent.
    /// </summary>
    Transform CameraTempPosition; 
    private Vector3 Center;
    /// <summary>
    /// Each limit is the camera-centre coordinate at which the view's edge meets the map's edge.
    /// </summary>
    private float leftLimit;
    private float rightLimit;
    private float topLimit;
    private float bottomLimit;

    bool IsMoveCamera;

    private Camera MainCamera;

    public void Init()
    {
        // Camera.main is looked up once; later Init calls keep the cached camera.
        if (MainCamera ==null)
            MainCamera = Camera.main;

        mouseSettings = new MouseSettings(0, 3, 3);
        CameraTempPosition  = MainCamera.transform.Find("CameraTempPosition");
    }
    public void SetMouseSensitivity()
    {
    }
    public void MoveCamera()
    {
        // Input is handled only while the level is in progress, outside the tutorial, on the battle
        // page, with no message shown and no UI animation running.
        if (Singletone<LevelManager>.Instance.m_PlayState == PlayState.Progressing
            && !Singletone<TutorialManager>.Instance.IsTutorial
            && Singletone<UIManager>.Instance.m_WindowBase.CurrentPageData.PageName ==  EventTypeName.BattlePageView_Event
            && !Singletone<UIManager>.Instance.IsMessageing
            && !Singletone<UIManager>.Instance.IsUIInAction)
        {
            if (Input.GetMouseButton(0)) 
            {
                IsMoveCamera = true;
                var positionX = MainCamera.transform.position.x;
                var positionY = MainCamera.transform.position.y;
                // The pointer delta is subtracted so the map appears to follow the drag.
                positionX -= Input.GetAxis("Mouse X");
                positionY -= Input.GetAxis("Mouse Y");
                FixLimit(positionX, positionY);
            }
            else
            {

                // Releasing the button clears the flag so MoveFixCamera can move the camera again.
                IsMoveCamera = false;
               
            }
            // Right-click jumps to the player at once, without a tween, still clamped.
            if (Input.GetMouseButtonDown(1))
            {
                var positionX = Singletone<LevelManager>.Instance.PlayerBase.Player.transform.position.x;
                var positionY = Singletone<LevelManager>.Instance.PlayerBase.Player.transform.position.y;
                FixLimit(positionX, positionY);
            }
        }
    }

    public void SetCameraMoveLine(float MapWidth, float MapHeight, Vector3 Position)
    {
        Center = Position;
        // Half the view width is aspect times orthographicSize; for a 40-wide map centred at x 0,
        // aspect 1.6 and size 5, the half view is 8, so leftLimit is -12 and rightLimit 12.
        leftLimit = Position.x - MapWidth * 0.5f + MainCamera.aspect * MainCamera.orthographicSize;
        rightLimit = Position.x + MapWidth * 0.5f - MainCamera.aspect * MainCamera.orthographicSize;
        // Vertically the half view is orthographicSize itself.
        topLimit = Position.y + MapHeight * 0.5f - MainCamera.orthographicSize;
        bottomLimit = Position.y - MapHeight * 0.5f + MainCamera.orthographicSize;
        float positionX = Singletone<LevelManager>.Instance.PlayerBase.Player.transform.position.x ;
        float positionY = Singletone<LevelManager>.Instance.PlayerBase.Player.transform.position.y ;
        Singletone<LevelManager>.Instance.MoveFix(CameraTempPosition, Singletone<LevelManager>.Instance.PlayerBase.X, Singletone<LevelManager>.Instance.PlayerBase.Y, -7);
        // The camera is clamped to the player's world position once the new limits are set.
        FixLimit(positionX, positionY);
    }
    private void FixLimit(float x, float y)
    {
        // A follow tween still running would overwrite the position set here.
        MainCamera.transform.DOKill();
        // Each axis is clamped on its own; if the map is narrower than the view, leftLimit exceeds
        // rightLimit and the right check, running second, wins.
        if (x < leftLimit)
        {
            x = leftLimit;
        }
        if (x > rightLimit)
        {
            x = rightLimit;
        }
        if (y < bottomLimit)
        {
            y = bottomLimit;
        }
        if (y > topLimit)
        {
            y = topLimit;
        }
        // The existing z is kept so the camera's depth does not change.
        MainCamera.transform.position = new Vector3(x, y, MainCamera.transform.position.z);
    }
    public void MoveFixCamera(int X,int Y,int Z)
    {
        // Skipped while the left button is held.
        if (IsMoveCamera)
            return;

        CameraTempPosition.localPosition = Singletone<LevelManager>.Instance.PlayerBase.Player.transform.localPosition;  
        // Grid coordinates are scaled into local units, e.g. X 3 with LevelNormalCount 1.5 gives
        // local x 4.5.
        float  x= X* Singletone<LevelManager>.Instance.LevelNormalCount;
        float y = Y* Singletone<LevelManager>.Instance.LevelNormalCount;
        CameraTempPosition.localPosition = new Vector3(x, y, Z);
        // Clamping uses the helper's world position because the limits are world coordinates.
        if (CameraTempPosition.position.x < leftLimit)
        {
            CameraTempPosition.position = new Vector3(leftLimit, CameraTempPosition.position.y, CameraTempPosition.position.z) ;
        }
        if (CameraTempPosition.position.x > rightLimit)
        {
            CameraTempPosition.position = new Vector3(rightLimit, CameraTempPosition.position.y, CameraTempPosition.position.z);
        }
        if (CameraTempPosition.position.y < bottomLimit)
        {
            CameraTempPosition.position = new Vector3(CameraTempPosition.position.x, bottomLimit, CameraTempPosition.position.z);
        }
        if (CameraTempPosition.position.y > topLimit)
        {
            CameraTempPosition.position = new Vector3(CameraTempPosition.position.x, topLimit, CameraTempPosition.position.z);
        }
        // The camera eases to the clamped target over 0.5 seconds, keeping its own z.
        MainCamera.transform.DOMove(new Vector3(CameraTempPosition.position.x, CameraTempPosition.position.y, MainCamera.transform.position.z), 0.5f);
       
    }

    public void GetCameraTempPosition()
    {
        // SetParent with its default argument keeps the helper's world position while reattaching
        // it under the camera.
        CameraTempPosition.SetParent(MainCamera.transform);
    }
}
