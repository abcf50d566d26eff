using cardinal.src.ui;
using hydra.attributes;
using hydra.deckeditor;
using solnerex.core;
using solnerex.core.input;
using solnerex.core.localization;
using UnityEngine;

namespace cardinal.src.openpack
{
    /// <summary>
    /// One owned pack type in the stack area: shows the pack's prefab and hands a press on it to
    /// the scene, which picks the pack up.
    /// </summary>
    public class PackStack : MonoBehaviour
    {
        [SerializeField]
        private RuntimeInstantiator instantiator = null;

        private OpenPackScene scene;
        private InputManager input;
        private bool shown = true;

        public ArchetypeStack Model { get; private set; }
        public PackRenderer PackPrefab { get; private set; }
        public PackRenderer PackInstance { get; private set; }

        /// <summary>
        /// A pack whose archetype name has no prefab in the scene's lookup shows nothing and can't
        /// be picked up.
        /// </summary>
        public void Initialize(ArchetypeStack model)
        {
            Finder.FindOrThrow(out scene);
            input = InputManager.Find();
            Model = model;
            string path;
            LocalizableText name = model.Archetype.GetAttribute(HydraAttributes.Name).Value;
            if (name != null && scene.TryGetPackPrefab((string)name, out path))
            {
                PackPrefab = Resources.Load<PackRenderer>(path);
                PackInstance = instantiator.Instantiate(PackPrefab.gameObject).GetComponent<PackRenderer>();
            }
        }

        /// <summary>
        /// Animated, the pack's animator plays its "Visible" state and the pack stays active;
        /// otherwise the pack is shown or hidden at once.
        /// </summary>
        public void SetVisible(bool visible, bool animate)
        {
            shown = visible;
            if (PackInstance == null)
            {
                return;
            }
            Animator animator = PackInstance.GetComponent<Animator>();
            if (animate && animator != null)
            {
                PackInstance.gameObject.SetActive(true);
                animator.SetBool("Visible", visible);
            }
            else
            {
                PackInstance.gameObject.SetActive(visible);
            }
        }

        private void Update()
        {
            if (PackInstance == null || !shown || !input.AnyPressStarted)
            {
                return;
            }
            foreach (Press press in input.Presses)
            {
                if (press.Up == null && press.Down.Contains(PackInstance.transform))
                {
                    scene.OnPackSelected(this, press);
                    return;
                }
            }
        }
    }
}
