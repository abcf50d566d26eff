// Stand-in for the game engine's DisallowMultipleComponent: allows one such component a GameObject.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DisallowMultipleComponent : Attribute
    {

    }
}
