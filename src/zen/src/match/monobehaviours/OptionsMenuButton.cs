using cardinal;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.notifications;
using UnityEngine;
using UnityEngine.UI;
using zen.src.menus;
using zen.src.preferences;
using zen.src.match.monobehaviours.renderers.dialogs;

namespace zen.src.match.monobehaviours
{
    /// <summary>
    /// This is what happens when the Options button in-match is pressed.
    /// </summary>
    public class OptionsMenuButton : MonoBehaviour
    {
        public void Open()
        {
            CommandUtil.Execute(Finder.FindOrThrow<OptionsPlaymatRenderer>().Show());
        }
    }
}
