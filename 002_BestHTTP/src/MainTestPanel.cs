/*
 * Toggles parts of the main screen: the main UI's character, the scene object, and whether the
 * scene floor receives shadows. Each toggle first runs _init, which looks up missing scene objects
 * by tag once per instance; later calls reuse whatever was found.
 */
using UnityEngine;

public class MainTestPanel : UISinglePanel
{
    public GameObject SceneObj;
    public MeshRenderer Scene_DiBan;
    bool _inittt = false;

    private void _init()
    {
        if (_inittt)
        {
            return;
        }
        if (SceneObj == null)
        {
            SceneObj = GameObject.FindGameObjectWithTag("zhujiemian");
        }
        if (Scene_DiBan == null)
        {
            Scene_DiBan = GameObject.FindGameObjectWithTag("zhujiemian_diban").GetComponent<MeshRenderer>();
        }
        _inittt = true;
    }
    public void Invoke_RoleDisplay()
    {
        _init();
        if ((_baseUI as MainUI).Character)
        {
            (_baseUI as MainUI).Character.gameObject.SetActive(!(_baseUI as MainUI).Character.gameObject.activeSelf);
        }
    }

    public void Invoke_SceneDisplay()
    {
        _init();
        if (SceneObj != null)
        {
            SceneObj.SetActive(!SceneObj.activeSelf);
        }
    }

    public void Invoke_SceneDiBanDisplay()
    {
        _init();
        if (Scene_DiBan != null)
        {
            Scene_DiBan.receiveShadows = !Scene_DiBan.receiveShadows;
        }
    }
}
