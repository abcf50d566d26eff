// Stand-in for the game engine's Animator: keeps the parameters it is given; it animates nothing,
// so it is never in a transition, and a trigger stays set until reset.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<int, object> values = new Dictionary<int, object>();

        public bool isInitialized { get { return true; } }

        public bool logWarnings { get; set; } = true;

        public static int StringToHash(string name)
        {
            return name.GetHashCode();
        }

        public void SetBool(string name, bool value) { values[StringToHash(name)] = value; }

        public void SetBool(int id, bool value) { values[id] = value; }

        public bool GetBool(string name) { return GetBool(StringToHash(name)); }

        public bool GetBool(int id) { return get<bool>(id); }

        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }

        public void SetTrigger(int id) { values[id] = true; }

        public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }

        public void ResetTrigger(int id) { values[id] = false; }

        public void SetInteger(string name, int value) { values[StringToHash(name)] = value; }

        public void SetInteger(int id, int value) { values[id] = value; }

        public int GetInteger(string name) { return get<int>(StringToHash(name)); }

        public void SetFloat(string name, float value) { values[StringToHash(name)] = value; }

        public void SetFloat(int id, float value) { values[id] = value; }

        public float GetFloat(string name) { return get<float>(StringToHash(name)); }

        public bool IsInTransition(int layerIndex) { return false; }

        public void Update(float deltaTime) { }

        private T get<T>(int id)
        {
            object value;
            return values.TryGetValue(id, out value) ? (T)value : default(T);
        }

        /// <summary>
        /// The stand-in animates nothing: whatever state is asked for has been reached and has
        /// played through.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo();
        }
    
        /// <summary>
        /// The stand-in has no controller asset: its parameters are those given a value, typed by
        /// that value.
        /// </summary>
        public AnimatorControllerParameter[] parameters
        {
            get
            {
                var result = new List<AnimatorControllerParameter>();
                foreach (var pair in this.values)
                {
                    var type = pair.Value is int ? AnimatorControllerParameterType.Int
                        : pair.Value is float ? AnimatorControllerParameterType.Float : AnimatorControllerParameterType.Bool;
                    result.Add(new AnimatorControllerParameter { nameHash = pair.Key, type = type });
                }
                return result.ToArray();
            }
        }

        /// <summary>How fast the animator plays; 1 is normal speed.</summary>
        public float speed { get; set; } = 1f;

        /// <summary>The stand-in's controllers have one layer, under the engine's default name.</summary>
        public string GetLayerName(int layerIndex) { return layerIndex == 0 ? "Base Layer" : null; }

        /// <summary>The controller the animator runs.</summary>
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
    }
}
