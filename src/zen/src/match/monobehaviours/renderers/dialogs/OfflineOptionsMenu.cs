/*
 * Offline options dialog whose two buttons go, through Goto, to the sound options dialog or to the
 * feedback dialog.
 */
using cardinal;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.notifications;
using UnityEngine;
using UnityEngine.UI;
using zen.src.menus;
using zen.src.preferences;

namespace zen.src.match.monobehaviours.renderers.dialogs
{
    class OfflineOptionsMenu : DialogRenderer
    {

        public void OpenSoundOptions()
        {
            this.Goto<SoundOptionsRenderer>();
        }

        public void OpenFeedback()
        {
            this.Goto<FeedBackDialog>();
        }
    }
}
