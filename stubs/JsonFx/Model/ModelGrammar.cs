// Stand-in replacing the JsonFx library's ModelGrammar: the token values the program uses.
using JsonFx.Serialization;

namespace JsonFx.Model
{
    public static class ModelGrammar
    {
        public static readonly Token<ModelTokenType> TokenNone = new Token<ModelTokenType>(ModelTokenType.None);

        public static Token<ModelTokenType> TokenPrimitive(object value)
        {
            return new Token<ModelTokenType>(ModelTokenType.Primitive, value);
        }
    }
}
