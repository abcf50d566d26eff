// Stand-in replacing the JsonFx library's ModelTokenType: the kinds of tokens of a data model.
namespace JsonFx.Model
{
    public enum ModelTokenType
    {
        None,
        ObjectBegin,
        ObjectEnd,
        ArrayBegin,
        ArrayEnd,
        Property,
        Primitive
    }
}
