/*
 * Shakes plot visuals for execute_time seconds: arg1 picks the camera, background, sprite or
 * character panel, and an empty or null target shakes all four. Strength comes from arg3 with 1 as
 * the parse fallback.
 */
using UnityEngine;

public class PoltCommandShake : PoltCommand
{
    public PoltCommandShake(PoltConfig.polt polt, PoltUI ui) : base(polt, ui)
    {
        target = polt.arg1;
        key = polt.arg2;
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
            ShakeCamera();
            ShakeBg();
            ShakeSprite();
            ShakeCharacter();
        }
        else if (target == "Camera")
        {
            ShakeCamera();
        }
        else if (target == "Bg")
        {
            ShakeBg();
        }
        else if (target == "Sprite")
        {
            ShakeSprite();
        }
        else if (target == "Character")
        {
            ShakeCharacter();
        }
        else
        {
            // Any other target name only logs an error and shakes nothing.
            RENMERIODebuger.LogError("PoltCommandShake target : " + target);
        }
    }

    /// <summary>
    /// 震动摄像机
    /// </summary>
    protected void ShakeCamera()
    {
        // Skipped when no CameraMono instance exists.
        if (CameraMono.Instance != null)
        {
            // The camera gets the raw strength while the panels get it times 100: strength 0.5
            // shakes the camera with 0.5 and each panel with 50.
            CameraMono.Instance.ShakeMainCamera(time, strength, 30, 90);
        }
    }

    /// <summary>
    /// 震动背景
    /// </summary>
    protected void ShakeBg()
    {
        _ui.PoltBgPanel.Shake(time, strength * 100);
    }

    /// <summary>
    /// 震动精灵
    /// </summary>
    protected void ShakeSprite()
    {
        _ui.PoltSpritePanel.Shake(time, strength * 100);
    }

    /// <summary>
    /// 震动角色
    /// </summary>
    protected void ShakeCharacter()
    {
        _ui.PoltCharacterPanel.Shake(time, strength * 100);
    }
}
