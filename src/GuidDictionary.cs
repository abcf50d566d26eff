using System;
using System.Collections.Generic;

/// <summary>
/// A map keyed by Guid, as the server sends it.
/// </summary>
public class GuidDictionary<T> : Dictionary<Guid, T>
{
}
