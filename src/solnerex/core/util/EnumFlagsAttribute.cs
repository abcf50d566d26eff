/*
 * Empty Unity property attribute that only marks the field it decorates.
 */
using UnityEngine;
namespace solnerex.core.util
{
    public class EnumFlagsAttribute : PropertyAttribute
    {
    }
}
