/*
 * Gives SpriteLoader an Init that only defers to the base Loader.
 */
using System;
using System.IO;
using UnityEngine;

public partial class SpriteLoader : Loader
{
    public override void Init()
    {
        base.Init();
    }
}
