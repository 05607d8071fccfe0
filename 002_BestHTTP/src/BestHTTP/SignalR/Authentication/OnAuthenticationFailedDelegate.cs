namespace BestHTTP.SignalR.Authentication
{
    /// <summary>
    /// Callback definition to the OnAuthenticationFailed event.
    /// </summary>
    public delegate void OnAuthenticationFailedDelegate(IAuthenticationProvider provider, string reason);
}
