// Stand-in for the game engine's AndroidJavaObject: a handle on a Java object through JNI. No Java
// runs here, so creating one fails, as it does wherever the engine has no Android runtime.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className)
        {
            throw NoJava(className);
        }

        internal static Exception NoJava(string className)
        {
            return new InvalidOperationException("JNI: no Android runtime to reach " + className);
        }

        public void Call(string methodName, params object[] args)
        {
            throw NoJava(methodName);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            throw NoJava(methodName);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            throw NoJava(methodName);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            throw NoJava(fieldName);
        }

        public void Dispose()
        {
        }

        public void CallStatic(string methodName, params object[] args)
        {
            throw NoJava(methodName);
        }
    }
}
