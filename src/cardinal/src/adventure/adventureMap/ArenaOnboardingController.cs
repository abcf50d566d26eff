/*
 * Shows an arena tutorial prompt and closes it on the next press. ShowArenaTutorial sets the given
 * boolean server setting to false, instantiates the prompt under the anchor and shows it with
 * AutoClose off. Update then polls input every frame while the prompt is shown. The first press
 * clears the flag and starts a coroutine that waits for the close animation before destroying the
 * instance. Awake must run before Update, because Update reads the input manager that Awake finds.
 */
using System.Collections;
using cardinal.src.tutorials;
using solnerex.core.input;
using solnerex.core.settings.serverSettings.definitions;
using UnityEngine;

namespace cardinal.src.adventure.adventureMap
{
    class ArenaOnboardingController : MonoBehaviour
    {
        [SerializeField] private GameObject tutorialAnchor;
        [SerializeField] private GameObject tutorialPrefab;
        private GameObject tutorial;
        private InputManager input;

        public GameObject TutorialAnchor
        {
            get { return tutorialAnchor; }
        }

        public GameObject TutorialPrefab
        {
            get { return tutorialPrefab; }
        }
        
        public bool ShowingTutorial { get; private set;}
        
        public void ShowArenaTutorial(BoolServerSettingDefinition pref, string text, bool useVO = false)
        {
            ShowingTutorial = true;
            pref.Set(false);
            tutorial = Instantiate(tutorialPrefab);
            GameObjectUtil.ParentToAndZero(tutorial, tutorialAnchor.transform);

            var tutorialModel = new AnimatedPrompt.Model
            {
                Text = text,
                HasVO = useVO,
                AutoClose = false 
            };
            tutorial.GetComponent<AnimatedPrompt>().Show(tutorialModel);
        }
        
        void Awake()
        {
            input = InputManager.Find();
        }

        void Update()
        {
            if (ShowingTutorial && input.AnyPressStarted)
            {
                // Clearing the flag before starting the coroutine makes later presses start no
                // second close.
                ShowingTutorial = false;
                StartCoroutine(closeTutorial());
            }
        }

        IEnumerator closeTutorial()
        {
            // The prompt is destroyed only after its close animation finishes, so the animation is
            // never cut off.
            yield return tutorial.GetComponent<AnimatedPrompt>().CloseAndWait();
            Destroy(tutorial);
        }
    }
}
