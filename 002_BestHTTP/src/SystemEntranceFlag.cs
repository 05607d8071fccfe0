/*
 * Gates a menu button behind a system unlock. The Button component is disabled so it no longer
 * handles clicks itself. Clicks arrive through OnPointerClick, which invokes the button's onClick
 * event only when SystemUtil.IsUnlock passes and shows a tip otherwise. Level, rank-up and
 * rank-sync messages re-tint the object white when it is unlocked and dark when it is locked.
 */
using static Define;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SystemEntranceFlag : MonoBehaviour, IPointerClickHandler
{
    [EnumLabelAttribute("系统类型")]
    public SystemType SystemType;
    private SystemConfig.system _systemData;
    private Button _btn;
    private Button.ButtonClickedEvent _btnClickEvent;
    private Graphic[] _graphics;

    private void Start()
    {
        _btn = GetComponent<Button>();
        // Disabling the Button stops it from firing onClick itself; its listeners are kept in
        // _btnClickEvent and fired from OnPointerClick.
        _btn.enabled = false;

        Messenger.AddListener(MSG_UI.ON_UPDATE_LV.ToString(), OnUpdateLv);
        Messenger.AddListener<int>(MSG_RANK.RANK_UP.ToString(), OnRankUp);
        Messenger.AddListener<MSG.SyncRankMsg>(MSG_RANK.GET_RANK_MSG.ToString(), OnGetRankMsg);
        _btnClickEvent = _btn.onClick;
        _initDisplay();
        // _systemData must be set before _updateUI, which passes it to IsUnlock.
        _systemData = SystemConfig.FindsystemById((int)SystemType, false);
        _updateUI();
    }

    private void _initDisplay()
    {
        _graphics = GetComponentsInChildren<Graphic>(true);
    }

    private void OnDestroy()
    {
        // The listeners added in Start are removed here so that messages are not delivered to a
        // destroyed object.
        Messenger.RemoveListener(MSG_UI.ON_UPDATE_LV.ToString(), OnUpdateLv);
        Messenger.RemoveListener<int>(MSG_RANK.RANK_UP.ToString(), OnRankUp);
        Messenger.RemoveListener<MSG.SyncRankMsg>(MSG_RANK.GET_RANK_MSG.ToString(), OnGetRankMsg);
    }

    private void OnSystemUnlock()
    {
        _updateUI();
    }

    private void OnUpdateLv()
    {
        _updateUI();
    }

    private void OnRankUp(int rank)
    {
        _updateUI();
    }

    private void OnGetRankMsg(MSG.SyncRankMsg msg)
    {
        _updateUI();
    }

    private void _updateUI()
    {
        if (_graphics != null)
        {
            bool isUnlock = SystemUtil.IsUnlock(_systemData);
            ToolUtils.SetColor(this.gameObject, isUnlock ? ToolUtils.UIWhiteColor : ToolUtils.UIDarkColor);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (SystemUtil.IsUnlock(_systemData, true) == false)
        {
            return;
        }
        _btnClickEvent.Invoke();
    }
}
