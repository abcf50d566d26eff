// Stand-in for the game engine's EventSystem: the scene's input hub; the last one enabled is
// current.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        protected override void OnEnable()
        {
            current = this;
        }

        private PointerEventData pointer;

        /// <summary>
        /// The engine's standalone input module for the mouse's left button (pointer ID -1): what
        /// the pointer is over is found by raycasting colliders through every active camera; enter,
        /// exit, down, up and click go to the first handler on the object or up its parents.
        /// </summary>
        protected virtual void Update()
        {
            if (pointer == null)
                pointer = new PointerEventData(this) { pointerId = -1 };
            pointer.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            GameObject over = raycast(Input.mousePosition);
            if (over != pointer.pointerEnter)
            {
                if (pointer.pointerEnter != null)
                    execute<IPointerExitHandler>(pointer.pointerEnter, h => h.OnPointerExit(pointer));
                pointer.pointerEnter = over;
                if (over != null)
                    execute<IPointerEnterHandler>(over, h => h.OnPointerEnter(pointer));
            }
            if (Input.GetMouseButtonDown(0))
                pointer.pressPosition = pointer.position;
            if (Input.GetMouseButtonDown(0) && over != null)
                pointer.pointerPress = execute<IPointerDownHandler>(over, h => h.OnPointerDown(pointer));
            if (Input.GetMouseButtonUp(0) && pointer.pointerPress != null)
            {
                GameObject pressed = pointer.pointerPress;
                execute<IPointerUpHandler>(pressed, h => h.OnPointerUp(pointer));
                if (isWithin(over, pressed))
                    execute<IPointerClickHandler>(pressed, h => h.OnPointerClick(pointer));
                pointer.pointerPress = null;
            }
        }

        private static GameObject execute<T>(GameObject target, System.Action<T> call) where T : class, IEventSystemHandler
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                var handlers = t.gameObject.GetComponents<T>();
                if (handlers.Length == 0)
                    continue;
                foreach (var handler in handlers)
                    call(handler);
                return t.gameObject;
            }
            return null;
        }

        private static bool isWithin(GameObject over, GameObject pressed)
        {
            for (Transform t = over != null ? over.transform : null; t != null; t = t.parent)
                if (t.gameObject == pressed)
                    return true;
            return false;
        }

        /// <summary>
        /// Only 3D colliders seen by active cameras are hit here; Unity asks the scene's raycasters
        /// instead, so UI graphics and 2D colliders are never found in this stub.
        /// </summary>
        private static GameObject raycast(Vector3 position)
        {
            RaycastHit? nearest = null;
            foreach (Camera cam in FindObjectsOfType<Camera>())
            {
                if (!cam.isActiveAndEnabled)
                    continue;
                foreach (RaycastHit hit in Physics.RaycastAll(cam.ScreenPointToRay(position)))
                    if (nearest == null || hit.distance < nearest.Value.distance)
                        nearest = hit;
            }
            return nearest == null ? null : nearest.Value.transform.gameObject;
        }

        public bool alreadySelecting { get; private set; }

        public GameObject currentSelectedGameObject { get; private set; }

        /// <summary>
        /// No deselect or select events are sent here; Unity calls OnDeselect on the old object and
        /// OnSelect on the new one.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected)
        {
            alreadySelecting = true;
            currentSelectedGameObject = selected;
            alreadySelecting = false;
        }

        /// <summary>The first enabled input module on the event system's object, or null.</summary>
        public BaseInputModule currentInputModule
        {
            get
            {
                foreach (var module in GetComponents<BaseInputModule>())
                    if (module.isActiveAndEnabled)
                        return module;
                return null;
            }
        }
    }
}
