// Stand-in for the game engine's Animator: keeps the parameters it is given; it animates nothing,
// so it is never in a transition, and a trigger stays set until reset.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<int, object> parameters = new Dictionary<int, object>();

        public bool isInitialized { get { return true; } }

        public bool logWarnings { get; set; } = true;

        public static int StringToHash(string name)
        {
            return name.GetHashCode();
        }

        public void SetBool(string name, bool value) { parameters[StringToHash(name)] = value; }

        public void SetBool(int id, bool value) { parameters[id] = value; }

        public bool GetBool(string name) { return GetBool(StringToHash(name)); }

        public bool GetBool(int id) { return get<bool>(id); }

        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }

        public void SetTrigger(int id) { parameters[id] = true; }

        public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }

        public void ResetTrigger(int id) { parameters[id] = false; }

        public void SetInteger(string name, int value) { parameters[StringToHash(name)] = value; }

        public void SetInteger(int id, int value) { parameters[id] = value; }

        public int GetInteger(string name) { return get<int>(StringToHash(name)); }

        public void SetFloat(string name, float value) { parameters[StringToHash(name)] = value; }

        public void SetFloat(int id, float value) { parameters[id] = value; }

        public float GetFloat(string name) { return get<float>(StringToHash(name)); }

        public bool IsInTransition(int layerIndex) { return false; }

        public void Update(float deltaTime) { }

        private T get<T>(int id)
        {
            object value;
            return parameters.TryGetValue(id, out value) ? (T)value : default(T);
        }
    }
}
