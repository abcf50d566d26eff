/*
 * Empty marker attribute with no members or behavior of its own.
 */
using System;
namespace solnerex.core.util
{
    public class QualitySettingsAttribute : Attribute
    {
    }
}
