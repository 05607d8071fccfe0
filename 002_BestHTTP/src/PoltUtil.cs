/*
 * Helpers that turn config strings into typed values, each falling back to the caller's default
 * when the text does not parse, plus an extension that spawns a character model by id and puts it
 * on the UI_Model layer.
 */
using System.Collections.Generic;
using UnityEngine;
using static ToolUtils;

public static class PoltUtil
{
    public enum PoltDir
    {
        Left,
        Center,
        Right,
    }

    /// <summary>
    /// 解析命令，无命令则默认为Text
    /// </summary>
    public static string ParseCommand( PoltConfig.polt polt )
    {
        string cid = string.Empty;
        // A null command is returned as null. An empty command gives Text when the row has text,
        // and an empty id otherwise, which CreateCommandDefault rejects.
        if ( polt.command == string.Empty )
        {
            if ( !string.IsNullOrEmpty( polt.text ) )
            {
                cid = PoltCommandParser.IdText;
            }
        }
        else
        {
            cid = polt.command;
        }

        return cid;
    }

    public static int ParseInt( string str, int defaultVal )
    {
        int intVal;
        // On failure TryParse leaves 0, so the default is set explicitly: "abc" with a default of
        // -1 gives -1.
        if ( int.TryParse( str, out intVal ) )
        {
        }
        else
        {
            intVal = defaultVal;
        }

        return intVal;
    }

    public static float ParseFloat( string str, float defaultVal )
    {
        float ret = 0f;
        // Parsed with the current culture, so the decimal separator follows the device settings.
        if ( float.TryParse( str, out ret ) )
        {
        }
        else
        {
            ret = defaultVal;
        }

        return ret;
    }

    public static PoltDir ParseDir( string str )
    {
        int dir = 0;
        if ( int.TryParse( str, out dir ) )
        {
            // 0 or less is Left, 1 is Center, and 2 or more is Right; non-numeric text is also
            // Left.
            if ( dir < 1 )
            {
                return PoltDir.Left;
            }
            else if ( dir == 1 )
            {
                return PoltDir.Center;
            }
            else
            {
                return PoltDir.Right;
            }
        }

        return PoltDir.Left;
    }

    public static Color ParseColor( string str, Color defaultVal )
    {
        Color color = defaultVal;
        List<int> colorList = ConvertStrToInt( str );
        // At least four values are needed, read as 0-255 red, green, blue and alpha; 255, 0, 0,
        // 128 gives half-transparent red, and any extra values are ignored.
        if ( colorList.Count > 3 )
        {
            color = new Color( colorList[ 0 ] / 255f, colorList[ 1 ] / 255f, colorList[ 2 ] / 255f, colorList[ 3 ] / 255f );
        }
        else
        {
            RENMERIODebuger.LogWarning( "颜色参数错误" );
        }

        return color;
    }

    public static float ParseTime( int speed, string content, float defaultTime )
    {
        float t = defaultTime;
        if ( speed > 0 )
        {
            // Speed is characters per second: speed 10 with 25 characters gives 2.5 seconds.
            t = 1f / speed * content.Length;
        }

        return t;
    }

    public static CharacterBase SpawnCharacter( this CharacterPool pool, int modelId, bool preLoad = false )
    {
        CharacterBase characterbase = null;
        var resmodel = ResModelConfig.FindresmodelById( modelId, false );
        if ( resmodel != null )
        {
            // Null is returned when the model id is unknown or the spawned object is not a
            // CharacterBase.
            characterbase = pool.Spawn( resmodel.model_name ) as CharacterBase;
            CharacterUtilData cbData = new CharacterUtilData();
            cbData.ModelId = resmodel.id;
            if ( characterbase != null )
            {
                ToolUtils.SetLayer( characterbase.gameObject, LayerMask.NameToLayer( "UI_Model" ) );
                characterbase.OnInit( cbData, pool, preLoad );
            }
        }

        return characterbase;
    }
}
