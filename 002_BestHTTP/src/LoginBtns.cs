/*
 * Shows only the login buttons whose SDK type is in the bootstrap's enabled login types, and hides
 * the rest.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoginBtns : MonoBehaviour
{
    public List<LoginBtn> Btns;

    public void Init()
    {
        for (int i = 0; i < Btns.Count; i++)
        {
            // Buttons are only shown or hidden, never created, so an enabled type with no entry in
            // Btns gets no button.
            if (UnitySingleton<LanteBex_Bootstrap>.Instance.SDKValue.SDKLoginTypes.Contains(Btns[i].LoginSdkType))
            {
                Btns[i].gameObject.SetActive(true);
            }
            else
            {
                Btns[i].gameObject.SetActive(false);
            }

        }
    }
}
