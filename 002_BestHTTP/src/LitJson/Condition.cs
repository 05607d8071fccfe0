/*
 * Five conditions; the enum is internal, so only this assembly sees it.
 */
namespace LitJson
{
    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
}
