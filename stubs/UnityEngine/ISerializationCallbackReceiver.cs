// Stand-in for the game engine's ISerializationCallbackReceiver: hooks around serializing an object.
namespace UnityEngine
{
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();

        void OnAfterDeserialize();
    }
}
