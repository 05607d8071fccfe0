/*
 * Tweens one plot panel toward values from a config row: PoltTweenArg reads the panel name, key,
 * color, position and scale, and OnExecute dispatches on the panel to run color, move and scale
 * tweens over execute_time.
 */
using UnityEngine;

public class PoltCommandTween : PoltCommand
{
    public PoltCommandTween(PoltConfig.polt polt, PoltUI ui) : base(polt, ui)
    {

    }

    public override void OnExecute()
    {
        base.OnExecute();
        PoltTweenArg tweenArg = new PoltTweenArg(_polt, Color.white);
        // Bg runs color, move and scale together; the move call also receives the scale.
        if (tweenArg.Panel == "Bg")
        {
            RENMERIODebuger.LogWarning(string.Format("背景 颜色渐变:{0}", tweenArg.GraphicColor));
            _ui.PoltBgPanel.ColorTo(tweenArg.GraphicColor, _polt.execute_time);
            RENMERIODebuger.LogWarning(string.Format("背景移动至 {0}", tweenArg.Pos));
            _ui.PoltBgPanel.TweenTo(tweenArg.Pos, tweenArg.Scale, _polt.execute_time);
            RENMERIODebuger.LogWarning(string.Format("背景缩放 {0}", tweenArg.Scale));
            _ui.PoltBgPanel.ScaleTo(tweenArg.Scale, _polt.execute_time);
        }
        else if (tweenArg.Panel == "Sprite")
        {
            // Sprite does the same for the sprite named by Key.
            RENMERIODebuger.LogWarning(string.Format("精灵:{0} 颜色渐变:{1}", tweenArg.Key, tweenArg.GraphicColor));
            _ui.PoltSpritePanel.ColorTo(tweenArg.Key, tweenArg.GraphicColor, _polt.execute_time);
            RENMERIODebuger.LogWarning(string.Format("精灵:{0} 移动至 {1}", tweenArg.Key, tweenArg.Pos));
            _ui.PoltSpritePanel.TweenTo(tweenArg.Key, tweenArg.Pos, tweenArg.Scale, _polt.execute_time);
            RENMERIODebuger.LogWarning(string.Format("精灵:{0} 缩放 {1}", tweenArg.Key, tweenArg.Scale));
            _ui.PoltSpritePanel.ScaleTo(tweenArg.Key, tweenArg.Scale, _polt.execute_time);
        }
        else if (tweenArg.Panel == "Character")
        {
            // Character only moves; the row's color and scale are not applied.
            RENMERIODebuger.LogWarning(string.Format("角色:{0} 移动至 {1}", tweenArg.Key, tweenArg.Pos));
            _ui.PoltCharacterPanel.TweenTo(tweenArg.Key, tweenArg.Pos, _polt.execute_time);
        }
        else
        {
            RENMERIODebuger.LogError("PoltCommandTween Panel Error");
        }
    }
}

public class PoltTweenArg
{
    public PoltTweenArg(PoltConfig.polt config, Color defaultColor)
    {
        Panel = config.arg1;
        Key = config.arg2;
        // defaultColor goes to PoltUtil.ParseColor as the fallback for arg3; the tween command
        // passes white.
        GraphicColor = PoltUtil.ParseColor(config.arg3, defaultColor);
        // Only x and y come from the row and z is always 0: arg_x 100, arg_y -50 gives (100, -50,
        // 0).
        Pos = new Vector3(config.arg_x, config.arg_y);
        // All three components come straight from the row with no default.
        Scale = new Vector3(config.scale_x, config.scale_y, config.scale_z);
    }

    public string Panel { get; private set; }
    public string Key { get; private set; }
    public Color GraphicColor;
    public Vector3 Pos;
    public Vector3 Scale;
}
