/*
 * Super-text settings from a row: the position negates arg_y, the text passes through
 * ToolUtils.Escaping, and the arg2 speed sets the display time through PoltUtil.ParseTime.
 */
using UnityEngine;

public class PoltSuperTextArg
{
    public PoltSuperTextArg( PoltConfig.polt config )
    {
        Pos = new Vector2( config.arg_x, -config.arg_y );
        int speed = PoltUtil.ParseInt( config.arg2, 0 );
        Content = ToolUtils.Escaping( config.text );
        Time = PoltUtil.ParseTime( speed, Content, config.execute_time );
    }

    public Vector2 Pos { get; private set; }

    public string Content { get; private set; }

    public float Time { get; private set; }
}
