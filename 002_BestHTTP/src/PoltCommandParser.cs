/*
 * Builds the command object for one story row. CreateCommand takes the name from
 * PoltUtil.ParseCommand, which turns a row with no command but some text into Text. It hands that
 * name to CreateCommandDefault, which matches it case-sensitively against the constants below and
 * constructs the matching step with the same row and UI. Any name without a case, including an
 * empty or null one, is logged as an error and yields null, so callers must check the result.
 * IdCamera, IdTeXieOff and IdGroupOff are declared but have no case, so they take that null path
 * too.
 */
using System.Collections.Generic;
using UnityEngine;

public static class PoltCommandParser
{
    /// <summary>
    /// These strings must match the command column of the config exactly; PoltGraphicArg and
    /// PoltManager also compare rows against IdBg, IdSprite, IdCharacter and IdOver.
    /// </summary>
    public const string IdBg = "Bg";

    public const string IdBgOff = "BgOff";

    public const string IdSprite = "Sprite";

    public const string IdSpriteOff = "SpriteOff";

    public const string IdText = "Text";

    public const string IdTextOff = "TextOff";

    public const string IdSuperText = "SuperText";

    public const string IdSuperTextOff = "SuperTextOff";

    public const string IdTalk = "Talk";

    public const string IdTalkOff = "TalkOff";

    public const string IdCharacter = "Character";

    public const string IdCharacterOff = "CharacterOff";

    public const string IdCamera = "Camera";

    public const string IdMusic = "Music";

    public const string IdMusicOff = "MusicOff";

    public const string IdSfx = "Sfx";

    public const string IdFadeIn = "FadeIn";

    public const string IdFadeOut = "FadeOut";

    public const string IdWait = "Wait";

    public const string IdTween = "Tween";

    public const string IdRotate = "Rotate";

    public const string IdTwinkle = "Twinkle";

    public const string IdShake = "Shake";

    public const string IdShakeOff = "ShakeOff";

    public const string IdTeXie = "TeXie";

    public const string IdTeXieOff = "TeXieOff";

    public const string IdGroup = "Group";

    public const string IdGroupOff = "GroupOff";

    public const string IdPause = "Pause";

    /// <summary>
    /// Besides its own step, an Over row ends PoltManager's scan for character models to preload.
    /// </summary>
    public const string IdOver = "Over";

    static Dictionary<string, int> vo;

    /// <summary>
    /// 创建命令
    /// </summary>
    public static PoltCommand CreateCommand( PoltConfig.polt polt, PoltUI ui )
    {
        PoltCommand pc = null;
        if ( pc == null )
        {
            // The row's command name alone decides the type; a Talk row, for example, gives
            // PoltCommandTalk, whose constructor turns off timed completion.
            pc = CreateCommandDefault( PoltUtil.ParseCommand( polt ), polt, ui );
        }

        return pc;
    }

    /// <summary>
    /// 默认解析
    /// </summary>
    public static PoltCommand CreateCommandDefault( string id, PoltConfig.polt polt, PoltUI ui )
    {
        // A C# string switch compares ordinally, so "bg" or "Bg " falls to the default branch; a
        // null id also lands there rather than throwing.
        switch ( id )
        {
            case IdBg:
                return new PoltCommandBg( polt, ui );
            case IdBgOff:
                return new PoltCommandBgOff( polt, ui );
            case IdSprite:
                return new PoltCommandSprite( polt, ui );
            case IdSpriteOff:
                return new PoltCommandSpriteOff( polt, ui );
            case IdText:
                return new PoltCommandText( polt, ui );
            case IdTextOff:
                return new PoltCommandTextOff( polt, ui );
            case IdSuperText:
                return new PoltCommandSuperText( polt, ui );
            case IdSuperTextOff:
                return new PoltCommandSuperTextOff( polt, ui );
            case IdTalk:
                return new PoltCommandTalk( polt, ui );
            case IdTalkOff:
                return new PoltCommandTalkOff( polt, ui );
            case IdCharacter:
                return new PoltCommandCharacter( polt, ui );
            case IdCharacterOff:
                return new PoltCommandCharacterOff( polt, ui );
            case IdMusic:
                return new PoltCommandMusic( polt, ui );
            case IdMusicOff:
                return new PoltCommandMusicOff( polt, ui );
            case IdSfx:
                return new PoltCommandSfx( polt, ui );
            case IdFadeIn:
                return new PoltCommandFadeIn( polt, ui );
            case IdFadeOut:
                return new PoltCommandFadeOut( polt, ui );
            case IdWait:
                return new PoltCommandWait( polt, ui );
            case IdTween:
                return new PoltCommandTween( polt, ui );
            case IdRotate:
                return new PoltCommandRotate( polt, ui );
            case IdTwinkle:
                return new PoltCommandTwinkle( polt, ui );
            case IdShake:
                return new PoltCommandShake( polt, ui );
            case IdShakeOff:
                return new PoltCommandShakeOff( polt, ui );
            case IdTeXie:
                return new PoltCommandTeXie( polt, ui );
            case IdGroup:
                return new PoltCommandGroup( polt, ui );
            case IdPause:
                return new PoltCommandPause( polt, ui );
            case IdOver:
                return new PoltCommandOver( polt, ui );
            default:
                RENMERIODebuger.LogError( "未知命令,command:" + id );
                return null;
        }
    }
}
