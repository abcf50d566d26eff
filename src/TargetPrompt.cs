/*
 * Defines the prompt payload, an ID plus text variables, and a type analyzer that also lets a
 * TargetPrompt be read from a bare primitive JSON value.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using JsonFx.Model;
using JsonFx.Serialization;
using core.data.JSON;
using core.data.JSON.Analyzers;

public class TargetPrompt
{
    [JsonName("id")] public string ID;
    [JsonName("textVars")] public Dictionary<string, object> PromptVariables;
}
[SolnerexTypeAnalyzer] public sealed class TargetPromptAnalyzer : ISolnerexTypeAnalyzer 
{
    public IEnumerable<Type> AnalyzedTypes { get { return new Type[] {typeof(TargetPrompt)}; } }
    public bool Analyze(SolnerexModelAnalyzer analyzer, IMorePeekableStream<Token<ModelTokenType>> tokens, Type targetType, out object result)
    {
        // A bare primitive is consumed and becomes a TargetPrompt with only ID set, so
        // PromptVariables stays null; any other token is left in the stream and false is returned.
        if (tokens.Peek().TokenType == ModelTokenType.Primitive)
        {
            TargetPrompt tp = new TargetPrompt();
            tp.ID = (string)tokens.Pop().Value;
            result = tp;
            return true;
        }
        result = null;
        return false;
    }
}
