// Stand-in replacing the JsonFx library's TokenException<T>: a token that does not fit where it stands.
using System;

namespace JsonFx.Serialization
{
    public class TokenException<T> : Exception
    {
        public readonly Token<T> Token;

        public TokenException(Token<T> token, string message)
            : base(message)
        {
            this.Token = token;
        }
    }
}
