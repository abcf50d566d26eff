using UnityEngine;

namespace cardinal.src.match.animations
{
    /// <summary>
    /// The playmat's text prompts: each call triggers its prompt's animation, and the outro takes
    /// the prompt on screen away.
    /// </summary>
    [RequireComponent(typeof(Animator))]
    public class MatchPrompts : MonoBehaviour
    {
        [SerializeField]
        private string hurryUpTrigger = "HurryUp";
        [SerializeField]
        private string outOfTimeTrigger = "OutOfTime";
        [SerializeField]
        private string surgeTrigger = "Surge";
        [SerializeField]
        private string outroTrigger = "Outro";

        private Animator anim;

        void Awake()
        {
            anim = GetComponent<Animator>();
        }

        public void HurryUp()
        {
            anim.SetTrigger(hurryUpTrigger);
        }

        public void OutOfTime()
        {
            anim.SetTrigger(outOfTimeTrigger);
        }

        public void Surge()
        {
            anim.SetTrigger(surgeTrigger);
        }

        public void PlayOutro()
        {
            anim.SetTrigger(outroTrigger);
        }
    }
}
