// Stand-in for the game engine's AndroidJavaClass: a Java class's static side (see AndroidJavaObject:
// no Java runs here).
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
