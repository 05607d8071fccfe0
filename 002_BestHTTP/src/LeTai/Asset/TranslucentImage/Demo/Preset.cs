/*
 * Serializable value holding numeric settings tied to a single Unity runtime platform.
 */
using System;


namespace LeTai.Asset.TranslucentImage.Demo
{
[Serializable]
public struct Preset
{
    public UnityEngine.RuntimePlatform platform;
    public float size;
    public int iteration;
    public int downsample;
    public float maxUpdateRate;
}
}
