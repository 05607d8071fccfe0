namespace BestHTTP.SignalR.Authentication
{
    /// <summary>
    /// Callback definition to the OnAuthenticationSuccess event.
    /// </summary>
    public delegate void OnAuthenticationSuccededDelegate(IAuthenticationProvider provider);
}
