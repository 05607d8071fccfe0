namespace BestHTTP.SignalRCore
{
    /// <summary>
    /// Callback definition to the OnAuthenticationSucess event.
    /// </summary>
    public delegate void OnAuthenticationSuccededDelegate(IAuthenticationProvider provider);
}
