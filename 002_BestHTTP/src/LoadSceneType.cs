/// <summary>
/// Whether a scene operation loads (0) or unloads (1).
/// </summary>
public enum LoadSceneType
{
    Load,
    Unload,
}
