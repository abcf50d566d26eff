using System.Collections.Generic;
using cardinal.src.packOpening;
using hydra.deckeditor;
using solnerex.core;
using UnityEngine;

namespace cardinal.src.openpack
{
    /// <summary>
    /// Lays out one PackStack for each pack type the player owns and hides or shows them while a
    /// pack is carried and opened.
    /// </summary>
    public class PackStackArea : MonoBehaviour
    {
        [SerializeField]
        private PackStack stackPrefab = null;

        private OwnedPacksProvider provider;
        private readonly Dictionary<ArchetypeStack, PackStack> stacks = new Dictionary<ArchetypeStack, PackStack>();
        private ulong cachedVersion;
        private bool visible = true;

        private void Start()
        {
            Finder.FindOrThrow(out provider);
        }

        private void Update()
        {
            if (provider.Initialized && provider.Model.Version != cachedVersion)
            {
                cachedVersion = provider.Model.Version;
                rebuild();
            }
        }

        /// <summary>
        /// Stacks whose packs are all opened are dropped, newly owned packs get a stack. While
        /// hidden, new stacks start hidden too.
        /// </summary>
        private void rebuild()
        {
            var owned = provider.Model.Stacks;
            foreach (var stack in new List<ArchetypeStack>(stacks.Keys))
            {
                if (!owned.Contains(stack))
                {
                    Destroy(stacks[stack].gameObject);
                    stacks.Remove(stack);
                }
            }
            foreach (var stack in owned)
            {
                if (!stacks.ContainsKey(stack))
                {
                    PackStack packStack = GameObjectUtil.Instantiate(stackPrefab, transform);
                    packStack.Initialize(stack);
                    packStack.SetVisible(visible, false);
                    stacks.Add(stack, packStack);
                }
            }
        }

        /// <summary>
        /// Animated changes go through each stack's animator; refresh re-reads the owned packs
        /// first, as after an opening.
        /// </summary>
        public void SetPackVisibility(bool visible, bool animate, bool refresh = false)
        {
            this.visible = visible;
            if (refresh && provider.Initialized)
            {
                cachedVersion = provider.Model.Version;
                rebuild();
            }
            foreach (var pair in stacks)
            {
                pair.Value.SetVisible(visible, animate);
            }
        }
    }
}
