/*
 * Runs the pack-opening scene. On start it chains commands that show a spinner while product and
 * store data load, play the scene intro, run ConsumeBeamThanks, then show tutorials if needed.
 * Selecting a stack remembers its archetype, starts a drag and hides the stacks; dropping opens
 * that archetype on the dropped object, or restores the stacks if nothing was dropped. Pack and
 * ghost prefab paths are found by name through tag lookups.
 */
using solnerex.core.commands;
using cardinal.data;
using cardinal.src.ui.commands;
using solnerex.core.data.@async;
using solnerex.iap.store;
using solnerex.core.input;
using UnityEngine;
using UnityEngine.SceneManagement;
using cardinal.src.login.anonymous.commands;
using cardinal.src.prefabs.tagModules;
using solnerex.core.prefabs;
using hydra.enums;
using hydra.deckeditor;
using solnerex.core.session;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.notifications;

namespace cardinal.src.openpack {
    public class OpenPackScene : MonoBehaviour {

        ProductsProvider products;
        [SerializeField]
        PackStackArea packStackArea = null;
        [SerializeField]
        PackOpenManager packOpener = null;
        [SerializeField]
        PackDragManager packDrag = null;
        [SerializeField]
        OpenPackTutorial tutorial = null;

        [SerializeField]
        TagsLookup packPrefabLookup = null;
        [SerializeField]
        TagsLookup packGhostPrefabLookup = null;

        ArchetypeComponent packArchetype;
        SessionProvider sessionProvider;

        void Start() {
            this.products = Finder.FindOrThrow<ProductsProvider>();
            Finder.FindOrThrow(out this.sessionProvider);

            var firstSequence = new ShowSpinnerWhileWaitingForAsyncData(this.products, Finder.FindOrThrow<IAPStoreFactory>())
                .Then(new ChangeSceneIntro())
                .Then(new ConsumeBeamThanks(Finder.FindOrThrow<solnerex.core.notifications.Notifications>()))
                .Then(tutorial.ShowTutorialsIfNeeded());

            firstSequence.Execute();
        }

        public bool TryGetPackPrefab(string name, out string prefabPath) {
            bool success = false;
            prefabPath = null;

            PrefabLookupEntry<TagsMetadata> entry = null;

            // The default context also checks quality and interface tags, so a name with an entry
            // can still fail on a platform or quality level that no entry matches.
            success = packPrefabLookup.TryGetFirst(TagContext.WithName(name), out entry);

            if (success) {
                prefabPath = entry.ResourcePath;
            }

            return success;
        }

        public bool TryGetPackGhostPrefab(string name, out string prefabPath) {
            bool success = false;
            prefabPath = null;

            PrefabLookupEntry<TagsMetadata> entry = null;

            success = packGhostPrefabLookup.TryGetFirst(TagContext.WithName(name), out entry);

            if (success) {
                prefabPath = entry.ResourcePath;
            }

            return success;
        }

        /// <summary>
        /// Selection is ignored while an opening is in progress and while the session is not
        /// initialized, so no drag starts in either case.
        /// </summary>
        public void OnPackSelected(PackStack stack, Press press) {
            if (this.packOpener.Opening) {
                return;
            }
            if (sessionProvider.Initialized) {

                packOpener.ClearCards();
                // Stored here because DropPack receives only the dropped object and opens whatever
                // archetype was picked up last.
                this.packArchetype = stack.Model.Archetype;
                this.packDrag.PickUpPack(stack, press);
                this.packStackArea.SetPackVisibility(false, true);
            }
        }

        public void DropPack(GameObject pack) {
            if (pack != null) {
                this.packStackArea.SetPackVisibility(false, false);
                packOpener.OpenPack(this.packArchetype, pack);
            } else {
                // A null pack leaves nothing to open, so the stacks are shown and enabled again.
                this.packStackArea.SetPackVisibility(true, true);
            }
        }

        public void DoneOpeningPack() {
            this.packStackArea.SetPackVisibility(true, true, true);
        }
    }
}
