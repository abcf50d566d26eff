/*
 * Enables both pack buttons only while the owned pack count is non-zero. The count is re-checked
 * each frame, and the buttons change only when it differs from the cached value. A button event
 * switches to the pack opening scene.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.commerce
{
    using cardinal.src.packOpening;
    using solnerex.core.commands;

    class PackCounterButton : MonoBehaviour
    {
        [SerializeField]
        Button packsButton;

        [SerializeField]
        Button packsIconButton;

        OwnedPacks packs;
        /// <summary>
        /// Null until the first Update, and null never equals a count, so the first frame always
        /// sets the buttons.
        /// </summary>
        uint? cachedCount;

        void Start()
        {
            this.packs = solnerex.core.Finder.FindOrThrow<OwnedPacksProvider>().Model;

        }

        void Update()
        {
            if (this.cachedCount != this.packs.TotalCount || this.cachedCount == null)
            {
                this.cachedCount = this.packs.TotalCount;

                var hasPacks = this.packs.TotalCount != 0;
                this.packsButton.interactable = hasPacks;
                this.packsIconButton.interactable = hasPacks;
            }
        }

        public void Event_LoadPacksScene()
        {
            CommandUtil.Execute(new ChangeScene(SceneName.OpenPack));
        }
    }
}
