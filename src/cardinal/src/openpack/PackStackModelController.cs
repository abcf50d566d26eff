/*
 * Drives a pack model's animator. Initialize records whether this copy is being dragged and must
 * run before Start, which applies it to IsDragging. Open triggers the open animation, and the
 * Event_PackOpened animation event tells the parent PackOpenManager that the animation has ended.
 */
using UnityEngine;

namespace cardinal.src.openpack
{
    [RequireComponent(typeof(Animator))]
    public class PackStackModelController : MonoBehaviour
    {
        private Animator animator;

        bool dragging;

        void Start()
        {
            animator = this.GetComponent<Animator>();
            animator.SetBool("IsDragging", dragging);
        }

        public void Initialize(bool isDragging)
        {
            this.dragging = isDragging;
        }

        public void Open()
        {
            animator.SetTrigger("Open");
        }

        public void Event_PackOpened()
        {
            GetComponentInParent<PackOpenManager>().PackOpenAnimationComplete();
        }
    }
}
