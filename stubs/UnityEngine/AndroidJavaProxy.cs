// Stand-in for the game engine's AndroidJavaProxy: a C# object implementing a Java interface. It
// needs the interface's Java class, and no Java runs here.
namespace UnityEngine
{
    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface)
        {
            throw AndroidJavaObject.NoJava(javaInterface);
        }
    }
}
