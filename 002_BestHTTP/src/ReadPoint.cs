using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 小红点: shows Point while ReadStateManager holds unread ids of its type (id 0 means any id of
/// the type), with the count in Num when there is one. Refreshes on MSG_UI_UPDATE_READ_INFO.
/// </summary>
public class ReadPoint : MonoBehaviour
{
    public GameObject Point;
    public Text Num;

    private int _id;
    private ReadStateType _readStateType = ReadStateType.None;

    private void Awake()
    {
        Messenger.AddListener(MSG_UI.MSG_UI_UPDATE_READ_INFO.ToString(), Refresh);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener(MSG_UI.MSG_UI_UPDATE_READ_INFO.ToString(), Refresh);
    }

    public void SetId(int id)
    {
        _id = id;
        Refresh();
    }

    public void SetReadStateType(ReadStateType readStateType)
    {
        _readStateType = readStateType;
        Refresh();
    }

    public void Refresh()
    {
        int count = _readStateType == ReadStateType.None ? 0 : Singleton<ReadStateManager>.Instance.UnreadStateInfo.GetCount(_readStateType, _id);
        if (Point != null)
        {
            Point.SetActive(count > 0);
        }
        if (Num != null)
        {
            Num.text = count > 0 ? count.ToString() : string.Empty;
        }
    }
}
