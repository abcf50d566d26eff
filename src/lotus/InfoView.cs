/*
 * A popup whose label text comes from L.LT of the given string; TransitionOut starts the "out"
 * animation, and DestroyFromAnimation removes the whole object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace lotus
{
    public class InfoView : MonoBehaviour
    {

        [SerializeField]
        private Text label;

        [SerializeField]
        private Animator anim;

        public void Init(string t) {
            label.text = L.LT(t);
        }

        public void TransitionOut() {
            anim.SetTrigger("out");
        }

        public void DestroyFromAnimation() {
            Destroy(gameObject);
        }

    }


}
