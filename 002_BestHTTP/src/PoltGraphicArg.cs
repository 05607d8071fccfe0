/*
 * Drawing arguments for Bg and Sprite rows: a Bg row reads the file and color from arg1 and arg2,
 * and a Sprite row reads the name, file and color from arg1 to arg3. Position takes arg_x and
 * arg_y with z set to 0, and a zero scale axis becomes 1.
 */
using UnityEngine;

public class PoltGraphicArg
{
    public PoltGraphicArg( PoltConfig.polt config, Color defaultColor )
    {
        if ( config.command == PoltCommandParser.IdBg )
        {
            FileName = config.arg1;
            GraphicColor = PoltUtil.ParseColor( config.arg2, defaultColor );
        }
        else if ( config.command == PoltCommandParser.IdSprite )
        {
            Name = config.arg1;
            FileName = config.arg2;
            GraphicColor = PoltUtil.ParseColor( config.arg3, defaultColor );
            // SortVal parses the same arg1 as Name: a sprite named "3" sorts at 3, and a
            // non-numeric name sorts at 0.
            SortVal = PoltUtil.ParseInt( config.arg1, 0 );
        }

        Pos = new Vector3( config.arg_x, config.arg_y, 0f );
        float scX = config.scale_x == 0f ? 1f : config.scale_x;
        float scY = config.scale_y == 0f ? 1f : config.scale_y;
        Scale = new Vector3( scX, scY, 1f );
    }

    public Color GraphicColor;

    public string Name { get; private set; }

    public string FileName { get; private set; }

    public Vector3 Pos;

    public Vector3 Scale;

    public int SortVal;
}
