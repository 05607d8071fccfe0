/*
 * Chooses how form data is encoded; Automatic is the zero, default value.
 */
namespace BestHTTP.Forms
{
    public enum HTTPFormUsage
    {
        Automatic,
        UrlEncoded,
        Multipart,
        RawJSon,
        Unity,
    }
}
