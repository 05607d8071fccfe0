/*
 * Talk settings from a row: the title comes from arg1, the side from arg2 through ParseDir and the
 * speed from arg4 for the display time, and the text passes through ToolUtils.Escaping.
 */
using UnityEngine;
using static PoltUtil;

public class PoltTalkArg
{
    public PoltTalkArg( PoltConfig.polt config )
    {
        Title = config.arg1;
        Dir = PoltUtil.ParseDir( config.arg2 );
        // Only a positive integer sets Append; 0, a negative number or unparsable text leaves it
        // false.
        Append = PoltUtil.ParseInt( config.arg3, 0 ) > 0;

        int speed = PoltUtil.ParseInt( config.arg4, 0 );
        Content = ToolUtils.Escaping( config.text );
        Time = PoltUtil.ParseTime( speed, Content, config.execute_time );
    }

    public string Title { get; private set; }

    public PoltDir Dir { get; private set; }

    public string Content { get; private set; }

    public bool Append { get; private set; }

    public float Time { get; private set; }
}
