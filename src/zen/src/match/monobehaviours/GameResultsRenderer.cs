/*
 * Shows the end-of-match results panel. SetRanking fills up to four rows of place, name, score and
 * rating text from a ranking array, marks the local player's row, picks the place banner and
 * clears any unused rows. The done button is hooked up in Start. Pressing it hides the panel,
 * stops a looping sound on it, raises DialogClosed and adds one standard game played in
 * preferences. The row arrays are indexed by place, so each needs an entry for every row the
 * ranking fills and for the rows cleared up to four.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using zen.match;
using solnerex.core;
using System.Collections.Generic;
using solnerex.core.account;
using UnityEngine.Events;
using solnerex.core.data;
using solnerex.core.data.composition;
using zen.src.preferences;

namespace zen.src.match.monobehaviours
{
    public class GameResultsRenderer : MonoBehaviour
    {
        [SerializeField]
        private Animator panel = null;

        [SerializeField]
        private Image yourPlace = null;

        [SerializeField]
        private Sprite[] yourPlaceImages = null;

        [SerializeField]
        private Text[] numbers = null;

        [SerializeField]
        private Text[] names = null;

        [SerializeField]
        private Text[] scores = null;

        [SerializeField]
        private Button doneButton = null;

        [SerializeField]
        private GameObject[] playerBackers = new GameObject[4];

        [SerializeField]
        private GameObject[] nonPlayerBackers = new GameObject[4];

        [SerializeField]
        private Text[] eloChanges = null;

        [SerializeField]
        private Text[] elos = null;

        /// <summary>
        /// Listeners added to DialogClosed run after the panel has been hidden and its looping
        /// sound stopped.
        /// </summary>
        private UnityEvent dialogClosed = new UnityEvent();
        public UnityEvent DialogClosed
        {
            get
            {
                return dialogClosed;
            }
        }

        private void Start()
        {
            doneButton.onClick.AddListener(CloseDialog);
            // The panel starts hidden; SetRanking is what switches it on.
            panel.gameObject.SetActive(false);
        }

		private void CloseDialog()
		{
			// The handler removes itself, so further clicks neither close the panel again nor
			// count the game a second time.
			doneButton.onClick.RemoveListener(CloseDialog);
			StopFireworksLoop();
			panel.SetBool("Visible", false);
			panel.gameObject.SetActive(false);
			dialogClosed.Invoke();
			Prefs.StandardGamesPlayedClient.Set(Prefs.StandardGamesPlayedClient.Get() + 1);
		}

        /// <summary>
        /// ranking is in finishing order, so index i is place i+1, and Item2 is the score.
        /// eloChange and elo are keyed by account and may be null or lack an account; in either
        /// case that row's rating text is blanked.
        /// </summary>
        public void SetRanking(Tuple<AccountID, int>[] ranking, Dictionary<AccountID, int> eloChange, Dictionary<AccountID, int> elo)
        {
            panel.gameObject.SetActive(true);
            Finder.FindOrThrow<AnchorProvider>().resultsShown = true;
            var matchData = Finder.FindOrThrow<ZenMatchData>();
            var matchModel = Finder.FindOrThrow<MatchModel>();
            for (int i = 0; i < ranking.Length; i++)
            {
                if (matchModel.MatchType != hydra.enums.MatchType.PassAndPlay)
                {
                    // The row whose account equals the local player's gets the player backer and
                    // picks banner yourPlaceImages[i], so third place uses index 2; every other
                    // row gets the non-player backer.
                    bool isMe = matchData.Player1AccountID == ranking[i].Item1;
                    if (isMe)
                    {
                        yourPlace.sprite = yourPlaceImages[i];
                    }
                    playerBackers[i].SetActive(isMe);
                    nonPlayerBackers[i].SetActive(!isMe);
                }
                else
                {
                    // In pass-and-play no row is marked as the local player's, and the banner
                    // always uses the fifth image, index 4.
                    yourPlace.sprite = yourPlaceImages[4];
                    playerBackers[i].SetActive(false);
                    nonPlayerBackers[i].SetActive(true);
                }
                names[i].text = matchData.Player(ranking[i].Item1).GetOne<NameData>().Name;
                // A negative score is shown as a dash instead of a number.
                scores[i].text = ranking[i].Item2 >= 0 ? ranking[i].Item2.ToString() : "-";
                numbers[i].text = (i + 1).ToString();
                if(eloChange != null || elo != null)
                {
                    if (eloChange != null && eloChange.ContainsKey(ranking[i].Item1))
                    {
                       int eloChangeAmount = eloChange[ranking[i].Item1];
                       if(eloChanges != null && eloChanges[i] != null)
                       {
                            // Positive changes get an explicit sign: 12 becomes "+12", while -5
                            // and 0 print as "-5" and "0".
                            eloChanges[i].text = eloChangeAmount > 0 ? "+" + eloChangeAmount.ToString() : eloChangeAmount.ToString();
                       }
                    }
                    else
                    {
                        if (eloChanges != null && eloChanges[i] != null)
                        {
                            eloChanges[i].text = "";
                        }
                    }
                    if (elo != null && elo.ContainsKey(ranking[i].Item1))
                    {
                        int myElo = elo[ranking[i].Item1];
                        if(elos != null && elos[i] != null)
                        {
                            elos[i].text = myElo.ToString();
                        }
                    }
                    else
                    {
                        if (elos != null && elos[i] != null)
                        {
                            elos[i].text = "";
                        }
                    }
                }
                else
                {
                    if (elos != null && elos[i] != null)
                    {
                        elos[i].text = "";
                    }
                    if(eloChanges != null && eloChanges[i] != null)
                    {
                        eloChanges[i].text = "";
                    }
                    
                }
            }
            // Rows from ranking.Length up to index 3 are hidden and emptied, so a three-player
            // ranking clears only row index 3.
            for (int i = ranking.Length; i < 4; i++)
            {
                playerBackers[i].SetActive(false);
                nonPlayerBackers[i].SetActive(false);
                names[i].text = "";
                scores[i].text = "";
                numbers[i].text = "";
                
                eloChanges[i].text = "";
                elos[i].text = "";
            }
        }

        void OnDestroy()
        {
            // Stops the loop if the object is destroyed while the panel is still playing it.
            StopFireworksLoop();
        }

        void StopFireworksLoop()
        {
            var loop = panel.GetComponent<global::zen.src.audio.LoopSound>();
            if (loop != null)
            {
                loop.StopLooping();
            }
        }
    }
}
