// Stand-in for the game engine's SerializeField: marks a private field as saved with the object.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {

    }
}
