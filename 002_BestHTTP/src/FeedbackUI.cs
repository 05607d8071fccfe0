/*
 * Feedback dialog tied to a battle record. Open shows the dialog through UIManager and passes in
 * the record, and Invoke_Feedback sends the typed text together with a key built from that record.
 */
using UnityEngine.UI;

public class FeedbackUI : BaseUI
{
    public static void Open(BattleRecord data)
    {
        FeedbackUI ui = Singleton<UIManager>.Instance.OpenUI(UIType.FeedbackUI) as FeedbackUI;
        if (ui != null)
        {
            ui.SetData(data);
        }
        else
        {
            // Reached when OpenUI returns null or an object that is not a FeedbackUI.
            RENMERIODebuger.LogError("ui 无法打开！");
        }
    }

    public InputField InputField;

    BattleRecord _battleRecord;

    public void SetData(BattleRecord battleRecord)
    {
        // Clears the old input so each opening starts empty.
        InputField.text = string.Empty;
        _battleRecord = battleRecord;
    }

    public void Invoke_Feedback()
    {
        string content = InputField.text;
        if(string.IsNullOrEmpty(content))
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.Feedback_Content);
            return;
        }
        // With no record, nothing is sent and the dialog stays open.
        if(_battleRecord != null)
        {
            string record_key = string.Empty;
            // Joins five record fields with '~' as record_key~fs_name~es_name~fs_rank~es_rank. The
            // message sent is that key, then '|', then the typed content.
            record_key = _battleRecord.record_key + "~" + _battleRecord.fs_name + "~" + _battleRecord.es_name + "~" + _battleRecord.fs_rank + "~" + _battleRecord.es_rank;
            Singleton<ProxyChat>.Instance.httpGM_chatSend(string.Format("{0}|{1}", record_key, content), 2);
            Invoke_Close();
        }
    }
}
