using System;

namespace solnerex.core
{
    public static class CoreUtils
    {
        /// <summary>
        /// The type's name with the names of the types it is nested in, outermost first.
        /// </summary>
        public static string GetTypeTree(Type type)
        {
            return type.DeclaringType == null ? type.Name : GetTypeTree(type.DeclaringType) + "." + type.Name;
        }
    }
}
