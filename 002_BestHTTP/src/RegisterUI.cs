/*
 * A registration form that requires both fields to have at least six characters, sends them to
 * ProxyRegistration, and on success shows a tooltip and closes itself through the UI manager.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Spine;
public class RegisterUI : BaseUI
{
    #region PublicFunc
    public Text Title;
    public InputField AccoutInput;
    public InputField PasswordInput;
    public Button RegisterButton;
    public Button CloseButton;    

    public RegisterUI()
    { }

    public void RegisterAndLoadingButton()
    {
        // Both fields must pass the check: "abcde" is rejected and "abcdef" is accepted, with
        // Length counting UTF-16 chars.
        if (AccoutInput.text.Length < 6 || PasswordInput.text.Length < 6)
        {
            Singleton<ProxyLogin>.Instance.OpenDialogERROR_MSG(LoginErrorType.Error_login_Limit, false, "error");
            return;
        }

        Singleton<ProxyRegistration>.Instance.SendRegistration(AccoutInput.text, PasswordInput.text, RegisterSucceedCallBack);
    }

    private void RegisterSucceedCallBack()
    {
        TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip,LanguageConfig.Get("B1275"));
        Singleton<UIManager>.Instance.CloseUI(global::UIType.RegisterUI);
    }

  

    #endregion
}
