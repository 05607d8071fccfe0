/*
 * Data holders for share requests. SDKManager.Share passes a ShareData on to the login SDK, and
 * SDKFacebook.Share picks link or feed sharing by which subclass it receives.
 */
namespace SDKFramework
{
    /// <summary>
    /// Empty base type; only the subclasses carry fields.
    /// </summary>
    public class ShareData
    {

    }

    public class FBShareLinkData : ShareData
    {
        public string ContentURL;
        public string ContentTitle;
        public string ContentDescription;
        public string PhotoURL;
        /// <summary>
        /// URL fields default to null and text fields to empty. SDKFacebook turns null or empty
        /// URLs into null Uri arguments.
        /// </summary>
        public FBShareLinkData(string contentURL = null, string contentTitle = "", string contentDescription = "", string photoURL = null)
        {
            ContentURL = contentURL;
            ContentTitle = contentTitle;
            ContentDescription = contentDescription;
            PhotoURL = photoURL;
        }

        public FBShareLinkData(string toId = "", string link = null, string linkName = "", string linkCaption = "", string linkDescription = "", string picture = null, string mediaSource = "")
        {

        }
    }

    public class FBFeedShareData : ShareData
    {
        public string ToId;
        public string Link;
        public string LinkName;
        public string LinkCaption;
        public string LinkDescription;
        public string Picture;
        public string MediaSource;
        /// <summary>
        /// Stores every argument as given. SDKFacebook passes ToId straight to FB.FeedShare and
        /// turns empty Link or Picture into null Uris.
        /// </summary>
        public FBFeedShareData(string toId = "", string link = null, string linkName = "", string linkCaption = "", string linkDescription = "", string picture = null, string mediaSource = "")
        {
            ToId = toId;
            Link = link;
            LinkName = linkName;
            LinkCaption = linkCaption;
            LinkDescription = linkDescription;
            Picture = picture;
            MediaSource = mediaSource;
        }
    }
}
