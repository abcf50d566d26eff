/*
 * UI event hook that hands the current text of a serialized input field to a serialized cheats
 * component to run.
 */
namespace game.src.cheats {
    using solnerex.core.cheats;
    using UnityEngine;
    using UnityEngine.UI;

    public class RunCheatFromInputFieldText : MonoBehaviour {

        [SerializeField]
        private InputField input = null;
        [SerializeField]
        private solnerex.core.cheats.Cheats cheats = null;

        public void Event_RunCheatFromInput() {
            cheats.RunCheat(input.text);
        }
    }
}
