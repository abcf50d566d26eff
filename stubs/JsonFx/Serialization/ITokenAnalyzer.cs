// Stand-in replacing the JsonFx library's ITokenAnalyzer<T>: turns tokens into objects.
using System;
using System.Collections;
using System.Collections.Generic;

namespace JsonFx.Serialization
{
    public interface ITokenAnalyzer<T>
    {
        DataReaderSettings Settings { get; }

        IEnumerable Analyze(IEnumerable<Token<T>> tokens);

        IEnumerable Analyze(IEnumerable<Token<T>> tokens, Type targetType);

        IEnumerable<TResult> Analyze<TResult>(IEnumerable<Token<T>> tokens);
    }
}
