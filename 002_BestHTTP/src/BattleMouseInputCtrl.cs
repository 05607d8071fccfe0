/*
 * Reads the left mouse button and pointer position on each Update, but only in the controller
 * whose player id matches the local player's; other controllers keep their last values. Each frame
 * at most one of the down, held and up flags is set.
 */
using UnityEngine;

public class BattleMouseInputCtrl : MonoVirtualBase
{
    private Vector3 _mousePosition;
    public Vector3 MousePosition { get { return _mousePosition; } }

    private bool _getMouseButtonDown;
    public bool GetMouseButtonDown { get { return _getMouseButtonDown; } }

    private bool _getMouseButton;
    public bool GetMouseButton { get { return _getMouseButton; } set { _getMouseButton = value; } }

    private bool _getMouseButtonUp;
    public bool GetMouseButtonUp { get { return _getMouseButtonUp; } }

    public override void Init(uint playerId)
    {
        base.Init(playerId);
    }

    public override void Update()
    {
        base.Update();

        SetMousePositionLogic();
    }

    public void SetMousePositionLogic()
    {
        if (_playerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
        {
            _getMouseButtonDown = false;
            GetMouseButton = false;
            _getMouseButtonUp = false;

            // Down takes priority, then held, then up: on the press frame only the down flag is
            // true, although Unity also reports the button as held.
            if (Input.GetMouseButtonDown(0))
            {
                _getMouseButtonDown = true;
                GetMouseButton = false;
                _getMouseButtonUp = false;
            }
            else if (Input.GetMouseButton(0))
            {
                _getMouseButtonDown = false;
                GetMouseButton = true;
                _getMouseButtonUp = false;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                _getMouseButtonDown = false;
                GetMouseButton = false;
                _getMouseButtonUp = true;
            }

            _mousePosition = Input.mousePosition;
        }
    }
}
