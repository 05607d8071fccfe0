/*
 * A button that shows a waiting overlay, then starts an SDK login of its configured type on the
 * current platform.
 */
using DG.Tweening;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class LoginBtn : MonoBehaviour
{
    /// <summary>
    /// 登陆类型，登陆游戏使用的类型
    /// </summary>
    public SDKType LoginSdkType;

    public void Invoke_Login()
    {
        WaitingUI.Instance.OpenWaitingUI(null, 5f, 93, 1);
        Singleton<SDKManager>.Instance.Login(LoginSdkType, LanteBex_Bootstrap.PlatformType);
    }
}
