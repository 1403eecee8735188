/*
 * Five internal condition values, InArray through Value, in the LitJson namespace.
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
