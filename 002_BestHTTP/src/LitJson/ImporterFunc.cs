/*
 * Conversion signatures mapping one input value to a result, untyped and generic.
 */
namespace LitJson
{
    internal delegate object ImporterFunc (object input);

    public delegate TValue
    ImporterFunc<TJson, TValue> (TJson input);
}
