/*
 * Static wrapper that serializes objects to JSON text and reads JSON text or streams back into
 * objects. It uses one shared reader and one shared writer, both built around
 * SolnerexJsonResolverStrategy. Each write sets PrettyPrint on the shared writer's settings first,
 * so the flag stays as the last caller left it. Every string-based Deserialize overload goes
 * through Deserialize(string, Type), which logs a DeserializationException and returns null. The
 * stream overload has no such catch.
 */
using System;
using System.IO;

using JsonFx.Serialization;
using core.data.JSON;
using UnityEngine;

/**
 * This is a wrapper class for JsonFx.
 */
public static class JSON
{
    private static readonly SolnerexJsonReader reader = new SolnerexJsonReader(new DataReaderSettings(new solnerex.core.data.JSON.SolnerexJsonResolverStrategy()));
    private static readonly solnerex.core.data.JSON.SolnerexJsonWriter writer = new solnerex.core.data.JSON.SolnerexJsonWriter(new DataWriterSettings(new solnerex.core.data.JSON.SolnerexJsonResolverStrategy()));
    public static string ToJSON(object obj, bool prettyPrint)
	{
		writer.Settings.PrettyPrint = prettyPrint;
        return writer.Write(obj);
	}

    public static void WriteToStream(object obj, TextWriter output, bool prettyPrint)
    {
        writer.Settings.PrettyPrint = prettyPrint;
        writer.Write(obj, output);
    }


    /// <summary>
    /// Parse failures come back as null, not as an exception. The generic string overloads then
    /// cast that null to T.
    /// </summary>
    public static object Deserialize(string input, Type type)
    {
        try
        {
            return reader.Read(input, type);	
        }
        catch (DeserializationException ex)
        {
            logException(input, ex);
            return null;
        }
        
    }
    /// <summary>
    /// Failures here reach the caller unlogged.
    /// </summary>
    public static T Deserialize<T>(Stream stream)
    {
        T value;
        reader.Read<T>(stream, out value);
        return value;
        
    }

    public static object Deserialize(string input)
    {
        return Deserialize(input, null);
    }

    public static T Deserialize<T>(string input)
    {
        return (T)Deserialize(input, typeof(T));
    }

    public static void Deserialize<T>(string input, out T value)
    {
        value = (T)Deserialize(input, typeof(T));
    }
    private static void logException(string input, JsonFx.Serialization.DeserializationException e)
    {
        // Inputs longer than 100000 characters are not echoed whole. Instead, about 100 characters
        // around the reported column are logged, with Column used as an offset into the whole
        // input. For example, with column 120 in a 200000-character input: start is 70,
        // remainingChars is 199880, postrange is 100, and the excerpt runs from 70 to 169.
        if (input.Length > 100000)
        {
            int start = Math.Max(e.Column - 50, 0);
            int remainingChars = input.Length - e.Column;
            int postrange = remainingChars <= 50 ? 50 + remainingChars : 100;
            string approxErrorLocation = input.Substring(start, postrange);
            UnityEngine.Debug.LogErrorFormat("Failed to deserialize: (A really long message). Message: {0}, Index: {1}, Line: {2}, Column: {3}, Approximate Location of Error: {4}\nStack Trace: {5}", e.Message, e.Index, e.Line, e.Column, approxErrorLocation, e);
        }
        else
        {
            UnityEngine.Debug.LogErrorFormat("Failed to deserialize: {0}. Message: {1}, Index: {2}, Line: {3}, Column: {4}\nStack Trace: {5}", input, e.Message, e.Index, e.Line, e.Column, e);
        }
    }


}
