namespace SDKFramework.Interfaces
{
    /// <summary>
    /// An SDK that can share; SDKManager.Share hands the data to it.
    /// </summary>
    public interface IShare
    {
        void Share(ShareData data);
    }
}
