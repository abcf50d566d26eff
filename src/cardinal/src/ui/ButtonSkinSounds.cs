/*
 * Plays sounds for state changes on a parent SkinnedButton: a down sound on press, an up sound on
 * release, a sound on entering Over and an exit sound on leaving it. Start subscribes to the
 * button's state event and replays the current state once. The held and previousWithin flags make
 * each sound fire only on a real transition, not on a repeated state. A null or empty sound name
 * means silence.
 */
using UnityEngine;
using core.ui.ugui;

namespace cardinal.src.ui
{
    public class ButtonSkinSounds : MonoBehaviour
    {
        private SkinnedButton button;
        private AudioObject withinLoop;
        
        [SerializeField]
        private string withinSound = null;
        
        [SerializeField]
        private string exitSound = null;

        [SerializeField]
        private string downSound = null;

        [SerializeField]
        private string upSound = null;

        private bool held = false;
        private bool previousWithin = false;

        private void Start()
        {
            button = GetComponentInParent<SkinnedButton>();
            if (button == null)
            {
                Debug.LogError("ButtonSkinSounds could not find a SkinnedButton parent!", this);
                // Without a button there is nothing to listen to, so the component turns itself
                // off.
                enabled = false;
            }
            else
            {
                button.onStateChange.AddListener( handleState );
                handleState(button.State);
            }
        }

        private void handleState( ButtonStates state )
        {
            switch( state )
            {
                case ButtonStates.Down:
                    handleDown();
                    break;
                case ButtonStates.Up:
                    handleUp();
                    break;
            }
            // Every state other than Over counts as leaving it, so going from Over to Down stops
            // the hover sound and plays the exit sound.
            updateWithinSounds(state == ButtonStates.Over);
        }

        private void handleDown()
        {
            if (!held)
            {
                playSound(downSound);
            }
            held = true;
        }

        private void handleUp()
        {
            if (held)
            {
                // The up sound needs a press seen first, so an initial Up state replayed from
                // Start stays silent.
                playSound(upSound);
            }
            held = false;
        }

        private void updateWithinSounds(bool newWithin)
        {
            if (newWithin != previousWithin)
            {
                if (newWithin)
                {
                    withinLoop = playSound(withinSound);
                }
                else
                {
                    stopWithin();
                    playSound(exitSound);
                }
            }
            previousWithin = newWithin;
        }

        private AudioObject playSound(string sound)
        {
            // Returns null for a missing name, and stopWithin treats null as nothing to stop.
            return string.IsNullOrEmpty(sound) ? null : AudioController.Play(sound);
        }

        private void OnDisable()
        {
            // Clearing held means a release after re-enabling plays no up sound for a press seen
            // before the disable.
            held = false;
            stopWithin();
        }

        private void stopWithin()
        {
            if (withinLoop != null)
            {
                // Only looping audio is stopped; a one-shot hover sound is left to finish, and the
                // reference is dropped either way.
                if (withinLoop.audioItem.Loop != AudioItem.LoopMode.DoNotLoop)
                {
                    withinLoop.Stop();
                }
                withinLoop = null;
            }
        }
    }
}
