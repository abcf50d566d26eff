/*
 * Shows or hides the title by setting the Animator's "active" bool. GameSelectMenu calls it.
 */
using UnityEngine;

namespace zen.src.menus
{
    public class TitleHider : MonoBehaviour
    {
        [SerializeField] private Animator animator;

        public void Show()
        {
            animator.SetBool("active", true);
        }

        public void Hide()
        {
            animator.SetBool("active", false);
        }
    }
}
