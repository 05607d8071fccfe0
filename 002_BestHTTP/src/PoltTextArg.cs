/*
 * Text settings from a row: the side comes from arg1 through ParseDir and the speed from arg2, and
 * the content passes through ToolUtils.Escaping. The time is the content length divided by speed,
 * or execute_time when speed is not positive.
 */
using UnityEngine;
using static PoltUtil;

public class PoltTextArg
{
    public PoltTextArg( PoltConfig.polt config )
    {
        Dir = PoltUtil.ParseDir( config.arg1 );
        int speed = PoltUtil.ParseInt( config.arg2, 0 );
        Content = ToolUtils.Escaping( config.text );
        Time = PoltUtil.ParseTime( speed, Content, config.execute_time );
    }

    public PoltDir Dir { get; private set; }

    public string Content { get; private set; }

    public float Time { get; private set; }
}
