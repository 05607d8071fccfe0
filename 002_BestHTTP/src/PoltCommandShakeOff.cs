/*
 * Stops shaking on plot visuals by calling ShakeOff on the camera, background, sprite or character
 * panel that arg1 names; an empty or null target stops all four. Names are compared exactly, so
 * lowercase "camera" falls to the error branch.
 */
using UnityEngine;

public class PoltCommandShakeOff : PoltCommand
{
    public PoltCommandShakeOff(PoltConfig.polt polt, PoltUI ui) : base(polt, ui)
    {
        target = polt.arg1;
        key = polt.arg2;
        // arg3 and execute_time are read as in the shake command, with 1 as the strength fallback.
        strength = PoltUtil.ParseFloat(polt.arg3, 1f);
        time = polt.execute_time;
    }

    string target = string.Empty;
    string key = string.Empty;
    float strength;
    float time;

    public override void OnExecute()
    {
        base.OnExecute();
        bool targetIsNullOrEmpty = string.IsNullOrEmpty(target);

        if (targetIsNullOrEmpty)
        {
            ShakeOffCamera();
            ShakeOffBg();
            ShakeOffSprite();
            ShakeOffCharacter();
        }
        else if (target == "Camera")
        {
            ShakeOffCamera();
        }
        else if (target == "Bg")
        {
            ShakeOffBg();
        }
        else if (target == "Sprite")
        {
            ShakeOffSprite();
        }
        else if (target == "Character")
        {
            ShakeOffCharacter();
        }
        else
        {
            // Unknown names only log an error, leaving every target untouched.
            RENMERIODebuger.LogError("PoltCommandShakeOff target : " + target);
        }
    }

    /// <summary>
    /// 关闭震动摄像机
    /// </summary>
    protected void ShakeOffCamera()
    {
        // A missing CameraMono instance makes the camera stop do nothing.
        if (CameraMono.Instance != null)
        {
            CameraMono.Instance.ShakeOff();
        }
    }

    /// <summary>
    /// 关闭震动背景
    /// </summary>
    protected void ShakeOffBg()
    {
        _ui.PoltBgPanel.ShakeOff();
    }

    /// <summary>
    /// 关闭震动精灵
    /// </summary>
    protected void ShakeOffSprite()
    {
        _ui.PoltSpritePanel.ShakeOff();
    }

    /// <summary>
    /// 关闭震动角色
    /// </summary>
    protected void ShakeOffCharacter()
    {
        _ui.PoltCharacterPanel.ShakeOff();
    }
}
