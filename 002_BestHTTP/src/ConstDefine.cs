public static class ConstDefine
{
    /// <summary>
    /// Seconds a voiced story line takes to type out the text after what is already shown.
    /// </summary>
    public const float VOICE_TIME = 1f;
}
