/*
 * Mirrors the drag manager's state onto this animator each frame: ShowHint while any drag is
 * active, and ShowDrop only while the dragged pack is over the drop area.
 */
using UnityEngine;
using solnerex.core;

namespace cardinal.src.openpack
{
    [RequireComponent(typeof(Animator))]
    public class PackDropAreaRuneController : MonoBehaviour
    {
        private Animator animator;
        private PackDragManager packDrag;

        private void Start()
        {
            animator = GetComponent<Animator>();
            Finder.FindOrThrow(out packDrag);
        }

        private void Update()
        {
            animator.SetBool("ShowHint", packDrag.IsDragging);
            animator.SetBool("ShowDrop", packDrag.CurrentDragState == PackDragManager.DragState.DraggedIntoDropArea);
        }
    }
}
