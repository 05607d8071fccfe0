/*
 * Lets the player rename their character for a price. Init caches the character sync message and
 * parameter 11, and UpdateUI shows a localized default text in the input and the price.
 * Invoke_ReqName validates the input with Judy_Name, then sends the rename request, paying with
 * diamonds if there are enough, otherwise with tickets, otherwise showing a tooltip.
 * ModifyNameUtil supplies the weighted length count, the length limits and the forbidden-character
 * pattern.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using MSG;

public class ModifyNameUI : BaseUI
{
    public InputField InputName;
    public Text Price;
    private string _name;
    private SyncCharMsg syncCharMsg;
    private ParameterConfig.parameter parameter;


    public override void AddListener()
    {
        base.AddListener();
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
    }

    public override void Init()
    {
        base.Init();
        syncCharMsg = ProxyUser.Instance.SyncCharMsg;
        parameter = ParameterConfig.FindparameterById(11);
        
        UpdateUI();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        // Each UpdateUI call overwrites whatever the player has typed with this localized text.
        InputName.text = LanguageConfig.Get("A1049");
        Price.text = parameter.value + "";
    }

    public void Invoke_ReqName()
    {
        if (Judy_Name())
        {
            // Diamonds are checked before tickets. The two branches pass different second
            // arguments to the request, and both close the panel right after sending.
            if (syncCharMsg.diamond >= parameter.value)
            {
                ProxyUser.Instance.MSG_CHANGE_CHAR_NAME_REQ(_name, 3);
                Invoke_Close();
            }
            else if (syncCharMsg.ticket >= parameter.value)
            {
                ProxyUser.Instance.MSG_CHANGE_CHAR_NAME_REQ(_name, 5);
                Invoke_Close();
            }
            else
            {
                // This tooltip is shown when neither currency covers the price.
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.diamondNotEnough);
            }
        }
    }

    private bool Judy_Name()
    {
        string name = InputName.text;
        // _name is stored even when validation fails, but it is only sent after Judy_Name returns
        // true.
        _name = name;
        // This is a weighted length, not a character count; it must fall within 3 to 21 inclusive.
        int value = ModifyNameUtil.GetStrLength(name);
        if (value < ModifyNameUtil.CharacterMin)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.MessagePanelTipLeastChar);
            return false;
        }

        if (value > ModifyNameUtil.CharacterMax)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.MessagePanelTipExcessLength);
            return false;
        }

        // Any single character from the set fails the check, including whitespace through \s.
        if (Regex.IsMatch(name, ModifyNameUtil.ImproperCharacter))
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.MessagePanelTipIllegalChar);
            return false;
        }

        return true;
    }
}

/// <summary>
/// Holds the name length limits, the weighted length count, a Unicode escape helper and the
/// forbidden-character regex.
/// </summary>
public class ModifyNameUtil
{
    // 最大角色数
    public const int CharacterMax = 21;

    // 最小角色数
    public const int CharacterMin = 3;

    /// <summary>
    /// 获取字符串长度方法
    /// </summary>
    public static int GetStrLength(string str)
    {
        // str must not be null, because Equals is called on it.
        if (str.Equals(string.Empty))
        {
            return 0;
        }
        int strlen = 0;
        char[] cha = str.ToCharArray();
        for (int i = 0; i < cha.Length; i++)
        {
            // Characters in 1024 through 1327 count as 1 each.
            if (cha[i] >= 1024 && cha[i] <= 1327)
            {
                strlen = strlen + 1;
            }
            else
            {
                // Every other character counts one per UTF-8 byte, plus one extra for each byte
                // equal to 63. For example, "ab" counts 2, and one three-byte CJK character counts
                // 3.
                System.Text.UTF8Encoding utf8 = new System.Text.UTF8Encoding();
                byte[] b = utf8.GetBytes(cha[i].ToString());
                for (int j = 0; j <= b.Length - 1; j++)
                {
                    if (b[j] == 63)
                    {
                        strlen = strlen + 1;
                    }
                    strlen = strlen + 1;
                }
            }
        }
        Debug.LogError("strlen: " + strlen);
        return strlen;
    }

    /// <summary>
    /// Encodes to UTF-16 little-endian and writes each code unit as "u" followed by four hex
    /// digits, high byte first, so "A" becomes "u0041".
    /// </summary>
    public static string StringToUnicode(string value)
    {
        byte[] bytes = System.Text.Encoding.Unicode.GetBytes(value);
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        for (int i = 0; i < bytes.Length; i += 2)
        {
            strBuilder.AppendFormat("u{0}{1}", bytes[i + 1].ToString("x").PadLeft(2, '0'), bytes[i].ToString("x").PadLeft(2, '0'));
        }
        return strBuilder.ToString();
    }

    /// <summary>
    /// 特殊字符
    /// </summary>
    public static string ImproperCharacter = @"[\(\)\（\）\[\]\【\】\{\}\《\》\<\>\,\，\.\。\?\？\“\” \\\'\‘\’\;\；\`\&\|\s\!\\/\:\：\~\%\*\=\。]";
}
