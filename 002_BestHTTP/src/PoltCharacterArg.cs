/*
 * Turns one config row into character-step arguments: arg1 is CharacterName, arg2 the CharacterId
 * (-1 when it is not an integer), arg3 Ani, and arg_x, arg_y, arg_z the position.
 */
using UnityEngine;

public class PoltCharacterArg
{
    public PoltCharacterArg( PoltConfig.polt config )
    {
        CharacterName = config.arg1;
        CharacterId = PoltUtil.ParseInt( config.arg2, -1 );
        Ani = config.arg3;
        Pos = new Vector3( config.arg_x, config.arg_y, config.arg_z );
        // A zero scale axis is read as 1, so a scale of (0, 2, 0) becomes (1, 2, 1).
        float scX = config.scale_x == 0f ? 1f : config.scale_x;
        float scY = config.scale_y == 0f ? 1f : config.scale_y;
        float scZ = config.scale_z == 0f ? 1f : config.scale_z;
        Scale = new Vector3( scX, scY, scZ );
    }

    public string CharacterName { get; private set; }

    public int CharacterId { get; private set; }

    public string Ani { get; private set; }

    public Vector3 Pos { get; private set; }

    public Vector3 Scale { get; private set; }
}
