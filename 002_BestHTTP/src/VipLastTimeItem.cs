/*
 * Shows the monthly-card title or the remaining-time text, depending on whether Beoverdue reports
 * the VIP end time.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class VipLastTimeItem : MonoBehaviour
{
    public Text Name;     //vip奖励标题
    public Text Content;
    public void SetData(string _name, string _content)
    {
        Debug.LogError("_name: " + _name + "  _content: " + _content);
        if (Name == null)
        {
            // Falls back to children named Name and Content when the fields are unset in the
            // inspector.
            Name = transform.Find("Name").GetComponent<Text>();
        }
        if (Content == null)
        {
            Content = transform.Find("Content").GetComponent<Text>();
        }
        // Regex.Unescape turns escape sequences in the configured title, such as \n, into real
        // characters.
        Name.text = Regex.Unescape(_name);
        Content.text = _content;
        // Exactly one of the two labels is visible, as both use the same Beoverdue test with
        // opposite results.
        Name.gameObject.SetActive(!ToolUtils.Beoverdue(Singleton<ProxyUser>.Instance.SyncCharMsg.vip_last_time));
        Content.gameObject.SetActive(ToolUtils.Beoverdue(Singleton<ProxyUser>.Instance.SyncCharMsg.vip_last_time));
    }
}
