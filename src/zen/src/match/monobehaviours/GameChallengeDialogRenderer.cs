/*
 * Shows the challenge dialog. Show fills fixed renderer slots with the active challenges,
 * CountUpChallenges animates each slot's progress and passes completions to the level-up bar, and
 * ShowNewChallenges swaps completed slots for newly issued challenges. Close, GoBack and
 * CloseDialog do anything only while Closable is true, and DoneButtonActive sets that flag
 * together with the done buttons. Closing sets the time scale back to 1. Once the animator's
 * object is inactive, it clears the hint and selection flags that OptionsPlaymatRenderer.Show
 * sets.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cardinal;
using solnerex.core;
using solnerex.core.commands;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using zen.src.challenges;
using zen.src.match.monobehaviours.renderers;
using zen.src.menus;
using zen.src.preferences;

namespace zen.src.match.monobehaviours
{
    public class GameChallengeDialogRenderer : DialogRenderer
    {
        /// <summary>
        /// Shown only when no challenge is active; Show sets this.
        /// </summary>
        [SerializeField] 
        private GameObject congratulations = null;

        [SerializeField] 
        private LevelUpBarRenderer levelUpBar = null;

        /// <summary>
        /// Challenge i is always drawn by slot i, so lists passed to CountUpChallenges and
        /// ShowNewChallenges must not be longer than this list, or the indexing throws.
        /// </summary>
        [SerializeField] 
        private List<ChallengeRenderer> ChallengeRenderers = new List<ChallengeRenderer>();

        [SerializeField] 
        private GameObject doneButtons = null;

        /// <summary>
        /// Starts true and only DoneButtonActive changes it.
        /// </summary>
        private bool Closable = true;
        
        /// <summary>
        /// Raised by CloseDialog, which does not hide the dialog itself, so listeners decide what
        /// follows.
        /// </summary>
        public UnityEvent DialogClosed { get { return dialogClosed; } }
        
        private UnityEvent dialogClosed = new UnityEvent();
        
        private void Start()
        {
        }

        public void Close()
        {
            if (Closable)
            {
                Time.timeScale = 1;
                base.Hide();

                StartCoroutine(CloseRoutine());
            }
        }

        /// <summary>
        /// Polls once per frame until the animator's object is inactive, so hints and selections
        /// return only after the dialog has gone.
        /// </summary>
        private IEnumerator CloseRoutine()
        {
            while (animator.gameObject.activeInHierarchy)
            {
                yield return null;
            }
            Finder.FindOrThrow<ZenHinter>().disableHints = false;
            Finder.FindOrThrow<ZenClickAndDrag>().disableSelections = false;
        }

        public override void GoBack()
        {
            if (Closable)
            {
                base.GoBack();
            }
        }

        public void CloseDialog()
        {
            if (Closable)
            {
                dialogClosed.Invoke();
            }
        }
        
        public override IEnumerator Show()
        {
            yield return CommandUtil.Execute(base.Show());

            // Every ChallengeCompletedSubscriber in the scene is cleared before the challenges are
            // rendered.
            var challengeCompletedSubscribers = FindObjectsOfType<ChallengeCompletedSubscriber>(); 
            
            for(int i = 0; i < challengeCompletedSubscribers.Length; i++)
            {
                var subscriber = challengeCompletedSubscribers[i];
                subscriber.Clear();    
            }
            
            List<offlineChallenges.ChallengeDefinition> activeChallenges =  Finder.FindOrThrow<ZenChallenges>().ActiveChallenges.ToList();

            levelUpBar.Render();
            
            congratulations.SetActive(activeChallenges.Count == 0);
            
            // Example with three slots and two active challenges: slots 0 and 1 are shown and
            // rendered, and slot 2 is hidden. Challenges beyond the slot count are not shown.
            for (int i = 0; i < ChallengeRenderers.Count; i++)
            {
                if (i < activeChallenges.Count)
                {
                    ChallengeRenderers[i].gameObject.SetActive(true);
                    ChallengeRenderers[i].Render(activeChallenges[i]);
                }
                else
                {
                    ChallengeRenderers[i].gameObject.SetActive(false);
                }
            }
        }

        public IEnumerator CountUpChallenges(List<offlineChallenges.ChallengeDefinition> activeChallenges)
        {
            // Polls each frame while the argument is null.
            while (activeChallenges == null)
            {
                yield return null;
            }

            for (int i = 0; i < activeChallenges.Count; i++)
            {
                var challenge = activeChallenges[i];
                
                Debug.Log(challenge.GetType().Name + " increased from " + challenge.LastCheckedProgress +
                          " to " + challenge.Progress + " out of " + challenge.Required);
            
                yield return CommandUtil.Execute(ChallengeRenderers[i].CountUp());

                // Marking comes after the count-up, so LastCheckedProgressCompleted, read next,
                // reflects the progress just animated. The level-up bar animation is awaited
                // before the next slot starts.
                challenge.MarkProgressAsChecked();
            
                if (challenge.LastCheckedProgressCompleted)
                {
                    ChallengeRenderers[i].Completed();
                    yield return CommandUtil.Execute(levelUpBar.ChallengeCompleted());
                }
            }
        }

        public IEnumerator ShowNewChallenges(List<offlineChallenges.ChallengeDefinition> previousChallengeList, List<offlineChallenges.ChallengeDefinition> currentChallengeList)
        {
            // New challenges are those in the current list that the previous list does not
            // contain, as decided by Contains.
            List<offlineChallenges.ChallengeDefinition> newChallengeList = currentChallengeList.Where(challenge => !previousChallengeList.Contains(challenge)).ToList();

            if (newChallengeList.Count() > 0)
            {
                var challengeToAdd = 0;
                // Works on a copy, so the caller's previous list stays unchanged while slots are
                // reassigned.
                var tmpChallengeList = new List<offlineChallenges.ChallengeDefinition>(previousChallengeList);
                
                for (var i = 0; i < tmpChallengeList.Count; i++)
                {
                    // Example: previous [A, B, C] with B completed and current [A, C, D] give new
                    // [D]. Slot 1 transitions to D, and slots 0 and 2 keep theirs. Once the new
                    // challenges run out, any further completed slots stay as they are.
                    if (tmpChallengeList[i].LastCheckedProgressCompleted && challengeToAdd < newChallengeList.Count)
                    {
                        tmpChallengeList[i] = newChallengeList[challengeToAdd];
                        yield return CommandUtil.Execute(ChallengeRenderers[i].TransitionIn(tmpChallengeList[i]));
                        challengeToAdd++;
                    }
                }
            }
        }

        public void DoneButtonActive(bool active)
        {
            Closable = active;
            doneButtons.SetActive(active);
        }
    }
}
