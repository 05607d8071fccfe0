/*
 * Serializable straight-move settings that add nothing to the shared base fields.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveParam_Straight : MoveParamBase
{
    
}
