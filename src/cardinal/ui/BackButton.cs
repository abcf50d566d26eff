/*
 * Back navigation for a uGUI Button, fired by a click or by the back input, which is checked every
 * frame while the button is interactable. A click takes the first choice that applies: the custom
 * action, then the manual destination scene, then the latest entry in the scene-change history,
 * then the Landing scene if the current scene is not Landing. If none applies, nothing happens.
 */
using cardinal.scenes;
using cardinal.src.util;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.ui
{
    [RequireComponent(typeof(Button))]
    public class BackButton : MonoBehaviour
    {
        SceneChangeModel model;
        Button button;

        [SerializeField]
        bool forceGotoLanding = false;

        /// <summary>When set, a click leads to this scene instead of back through the history.</summary>
        public SceneName? ManualDestination { get; set; }

        public BackButton()
        { }

        void Start()
        {
            button = GetComponent<Button>();
            button.onClick.AddListener(buttonClicked);

            model = DataProvider.Get<SceneChangeModel>();

            // With forceGotoLanding the history is emptied at start. So unless a manual action or
            // destination is set, a click falls through to Landing.
            if (forceGotoLanding)
            {
                model.ClearStateHistory();
            }
        }

        void Update()
        {
            // The back input follows the same path as a click, so a non-interactable button
            // ignores it too.
            if (button.IsInteractable() && InputUtil.IsBackPressedAndValid())
                buttonClicked();
        }

        void buttonClicked()
        {
            if (ManualOnClickAction != null)
            {
                ManualOnClickAction();
            }
            else if (ManualDestination.HasValue)
            {
                Finder.FindOrThrow<CommandExecutor>().Execute(new ChangeScene(ManualDestination.Value));
            }
            else if (model.PreviousStateCount > 0)
            {
                model.RestorePreviousState();
            }
            else if (model.CurrentScene != SceneName.Landing)
            {
                Finder.FindOrThrow<CommandExecutor>().Execute(new ChangeScene(SceneName.Landing));
            }
        }

        /// <summary>When set, a click runs this instead of going anywhere.</summary>
        public System.Action ManualOnClickAction { get; set; }

        /// <summary>Stops the button from taking clicks or the back input.</summary>
        public void Disable()
        {
            GetComponent<Button>().interactable = false;
        }
    }
}
