using UnityEngine;

namespace solnerex.core.animation
{
    /// <summary>
    /// Sets a bool parameter of the Animator beside it when its owner toggles it.
    /// </summary>
    [RequireComponent(typeof (Animator))]
    public class ToggleParameterBehaviour : MonoBehaviour
    {
        [SerializeField]
        private string parameterName = "ZoomedIn";

        public void SetParameter(bool value)
        {
            GetComponent<Animator>().SetBool(parameterName, value);
        }
    }
}
