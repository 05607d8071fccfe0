namespace SDKFramework.Interfaces
{
    /// <summary>
    /// A sign-in SDK; SDKManager drives the login through it.
    /// </summary>
    public interface ILogin
    {
        void Login();
        void OnLoginSuccess(string name, string password);
        void OnLoginFailed();
    }
}
