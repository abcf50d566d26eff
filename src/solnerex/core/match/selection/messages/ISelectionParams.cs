/*
 * Exposes a string-keyed dictionary of untyped parameter values.
 */
using System;
using System.Collections.Generic;

namespace solnerex.core.match.selection.messages
{
    public interface ISelectionParams
    {
        Dictionary<String,object> Params { get; }
    }
}
