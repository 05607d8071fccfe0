/*
 * Shows a formatted text that contains the player's own player_id. On request it copies that text
 * to the clipboard, shows a success tooltip and closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecommondPlayerUI : BaseUI
{
    public Text InputName;
    public Text Show;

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
        UpdateUI();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();

        Show.text = ToolUtils.Escaping(LanguageConfig.Get("A1574"));

        InputName.text = string.Format(TextUtil.RecommondText, Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
    }

    public void Invoke_ReqName()
    {
        CopyToClipboard(InputName.text);
        
        TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.RecommondSucess);
        Invoke_Close();
    }
    public void CopyToClipboard(string input)
    {
        // Reaches the current Android activity through UnityPlayer and calls its
        // copyTextToClipboard method. If no activity comes back, nothing is copied, but
        // Invoke_ReqName still shows the tooltip and closes.
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject context = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        if (context == null) return;
        context.Call("copyTextToClipboard",input);
    }

}
