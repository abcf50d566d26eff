/*
 * Lets the player drag a copy of a pack from a stack onto a drop area. PickUpPack creates the copy
 * under packDragger and starts tracking. Each Update then projects the pointer onto a horizontal
 * plane above the stack and rotates the copy. It also switches between Dragging and
 * DraggedIntoDropArea depending on whether the current input sample lies over dropArea. A release
 * or Escape ends the drag through dropPack, which hands the copy to OpenPackScene only when it is
 * over the drop area and destroys it otherwise.
 */
using cardinal.match.drag;
using cardinal.src.common;
using System;
using UnityEngine;
using solnerex.core;
using solnerex.core.input;

namespace cardinal.src.openpack
{
    public class PackDragManager : MonoBehaviour, IDragSource
    {
        public enum DragState
        {
            IDLE,
            Dragging,
            DraggedIntoDropArea
        };

        [SerializeField]
        private Camera dragCamera = null;

        [SerializeField]
        private GameObject packDragger = null;

        [SerializeField]
        private Transform dropArea = null;

        /// <summary>
        /// Horizontal plane, planeYOffset units above the picked stack, against which the pointer
        /// ray is intersected while dragging.
        /// </summary>
        private Plane dragPlane;
        [SerializeField]
        private float planeYOffset = 12f;

        private PackRenderer pack;

        private DragRotation rotater;
        private Press dragPress;

        /// <summary>
        /// Time of pickup, used to ignore releases during the first 0.2 seconds of a drag.
        /// </summary>
        private float timePickedUp;

        private OpenPackScene openPackScene;
        private InputManager inputManager;
        private EventNotifierManager eventNotifierManager;

        private DragState currentDragState = DragState.IDLE;

        public DragState CurrentDragState { get { return currentDragState; } }

        private DragProvider dragProvider;

        public bool IsDragging
        {
            // True in both Dragging and DraggedIntoDropArea.
            get { return currentDragState != DragState.IDLE; }
        }

        public void PickUpPack(PackStack stack, Press press)
        {
            // A second pickup while a drag is underway is ignored.
            if (IsDragging)
                return;
            dragPress = press;
            currentDragState = DragState.Dragging;

            pack = GameObjectUtil.Instantiate<PackRenderer>(stack.PackPrefab, packDragger.transform);
            pack.GetComponent<PackStackModelController>().Initialize(true);
            pack.name = "offset";

            Collider collider = pack.GetComponent<Collider>();
            if (collider != null)
            {
                collider.enabled = false;
            }

            dragPlane = new Plane(Vector3.up, stack.PackInstance.transform.position + new Vector3(0, planeYOffset, 0));
            rotater = pack.GetComponentInChildren<DragRotation>();
            rotater.Enabled = true;

            rotater.StartDrag(Input.mousePosition);
            packDragger.SetActive(true);
            timePickedUp = Time.time;
        }

        private void Start()
        {
            openPackScene = Finder.FindOrThrow<OpenPackScene>();
            inputManager = Finder.FindOrThrow<InputManager>();
            Finder.FindOrThrow(out dragProvider);

            dragProvider.Register(this);
        }

        void OnDestroy()
        {
            dragProvider.Unregister(this);
        }

        private void Update()
        {
            if (IsDragging)
            {
                float distToCamera;
                Ray camRay = dragCamera.ScreenPointToRay(Input.mousePosition);
                dragPlane.Raycast(camRay, out distToCamera);
                Vector3 position = camRay.GetPoint(distToCamera);
                transform.position = position;

                transform.rotation = rotater.PositionToRotation(Input.mousePosition);

                // Uses the cursor sample when the input manager has one, and otherwise the press
                // that started the drag.
                InputSample sample = inputManager.Cursor ?? dragPress.Current;

                currentDragState = sample.Contains(dropArea) ? DragState.DraggedIntoDropArea : DragState.Dragging;

                //Prevents releases from earlier frames from showing up
                if ((inputManager.Cursor == null ? dragPress.Up != null : inputManager.AnyPressEnded) && Time.time - timePickedUp > 0.2f)
                {
                    dropPack();
                }
            }
        }

        void OnEnable()
        {
            if (eventNotifierManager == null)
                eventNotifierManager = EventNotifierManager.FindOrThrow();
            eventNotifierManager.Register("EscapePressed", -1, escapePressed);
        }

        void OnDisable()
        {
            eventNotifierManager.UnRegister("EscapePressed", -1, escapePressed);
        }

        /// <summary>
        /// Forces the state back to Dragging before dropping, so Escape cancels the drag even over
        /// the drop area; the method always returns false.
        /// </summary>
        private bool escapePressed()
        {
            if (IsDragging)
            {
                currentDragState = DragState.Dragging;
                dropPack();
            }
            return false;
        }

        private void dropPack()
        {
            // A pack not released over the drop area is destroyed, and OpenPackScene.DropPack then
            // receives null.
            if (currentDragState != DragState.DraggedIntoDropArea)
            {
                Destroy(pack.gameObject);
                pack = null;
            }
            openPackScene.DropPack(pack != null ? pack.gameObject : null);
            currentDragState = DragState.IDLE;
            packDragger.SetActive(false);
        }
    }
}
