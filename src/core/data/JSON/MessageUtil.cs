using System;

namespace core.data.JSON
{
    public static class MessageUtil
    {
        /// <summary>
        /// A message's name on the wire is its class name, without namespace or outer class.
        /// </summary>
        public static string MessageNameFromType(Type type)
        {
            return type.Name;
        }
    }
}
