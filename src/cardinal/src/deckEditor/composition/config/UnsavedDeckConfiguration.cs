/*
 * Copies the DeckSave unsaved-changes flag onto the logout and quit confirmation handlers found on
 * the SessionProvider's object. start looks the handlers up, each dirty update copies the flag to
 * both, and disabling clears both.
 */
using cardinal.src.scenes;
using solnerex.core;
using solnerex.core.session;
using hydra.deckeditor.data;
using JetBrains.Annotations;

namespace cardinal.src.deckEditor.composition.config
{
    internal class UnsavedDeckConfiguration : VersionedSubscriber<DeckSave>
    {
        private ConfirmLogout confirmLogoutHandler;
        private ConfirmApplicationQuit confirmQuitHandler;

        [UsedImplicitly]
        public UnsavedDeckConfiguration()
        {
        }

        protected override void start()
        {
            var sessionProvider = Finder.FindOrThrow<SessionProvider>();
            confirmLogoutHandler = sessionProvider.GetComponent<ConfirmLogout>();
            confirmQuitHandler = sessionProvider.GetComponent<ConfirmApplicationQuit>();
        }

        protected override void dirtyUpdate()
        {
            confirmLogoutHandler.HasUnsavedDeckChanges = model.UnsavedChanges;
            confirmQuitHandler.HasUnsavedDeckChanges = model.UnsavedChanges;
        }

        protected override void onDisable()
        {
            // Reset on disable, or the handlers would keep the last flag after this component
            // stops updating it.
            confirmLogoutHandler.HasUnsavedDeckChanges = false;
            confirmQuitHandler.HasUnsavedDeckChanges = false;
        }
    }
}
