/*
 * Runs the PvE arena map: a serialized array of opponent nodes plus the inherited player node, and
 * a play button that works only once a node is selected. UpdateMap copies each node model into its
 * view, flags the node at the changed index for animation, and refreshes the selection. Setting
 * SelectedAdventureNodeIndex also refreshes the selection. On play, with no matchmaking in
 * progress, the nodes and buttons are locked and the inherited selectNode coroutine starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using cardinal.adventure.commands;
using cardinal.src.account;
using cardinal.src.analytics;
using cardinal.src.audio;
using cardinal.src.scenes.transitions;
using cardinal.src.rewards.rendering.stingers;
using cardinal.src.util;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.input;
using solnerex.core.matchmaking;
using hydra.enums;
using cardinal.adventure;
using solnerex.core.matchmaking.messages.outgoing;
using solnerex.core.matchmaking.messages.incoming;
using solnerex.core.session;

using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace cardinal.src.adventure.adventureMap
{
    public partial class ArenaMapPvE : ArenaMapBase
    {
        [SerializeField]
        private ArenaNodeBase[] nodes;

        [SerializeField]
        private Button playButton;

        [SerializeField]
        private SubscriptionProvider opponentIntro;

        [SerializeField]
        private GameObject backButtonInstantiator;

        [SerializeField]
        private GameObject settingsButtonInstantiator;

        private Selectable _settingsButton;

        /// <summary>
        /// Looked up under the instantiator on first use and cached; a null result is looked up
        /// again on the next access.
        /// </summary>
        private Selectable settingsButton {
            get {
                if (_settingsButton == null) {
                    _settingsButton = settingsButtonInstantiator.GetComponentInChildren<Selectable>();
                }
                return _settingsButton;
            }
        }

        private Selectable _backButton;
        private Selectable backButton {
            get {
                if (_backButton == null) {
                    _backButton = backButtonInstantiator.GetComponentInChildren<Selectable>();
                }
                return _backButton;
            }
        }

        /// <summary>
        /// Builds a new array on each call with the player at index 0, so opponent i sits at index
        /// i + 1; e.g. 3 opponents give a length-4 array.
        /// </summary>
        public override ArenaNodeBase[] AllNodes
        {
            get
            {
                var allNodes = new ArenaNodeBase[1 + nodes.Length];
                allNodes[0] = player;
                for (int i = 1; i < nodes.Length + 1; i++) {
                    allNodes[i] = nodes[i - 1];
                }
                return allNodes;
            }
        }
        protected AdventureMapModel model;
        /// <summary>
        /// -1 means nothing is selected and keeps the play button non-interactable.
        /// </summary>
        private int selectedAdventureNodeIndex = -1;
        public int SelectedAdventureNodeIndex
        {
            set
            {
                selectedAdventureNodeIndex = value;
                UpdateNodeSelection();
            }
        }
        private PlayVoiceover playGameBeginsVO;

        private void Awake()
        {
            playButton.onClick.AddListener(handlePlayClick);
            playButton.interactable = false;
            // Opponent numbers follow array order, starting at 0.
            for (int i = 0; i < nodes.Length; i++)
            {
                nodes[i].SetOpponentNumber(i);
                nodes[i].UpdateSelection(false);
            }
        }

        private void OnDisable()
        {
            playButton.onClick.RemoveListener(handlePlayClick);
        }

        /// <summary>
        /// Loops over the model's node count, so the model must not hold more nodes than the nodes
        /// array. A changedNodeIndex of -1, or one past the end, returns null.
        /// </summary>
        public override ArenaNodeBase UpdateMap(AdventureMapModel mapModel, int changedNodeIndex)
        {
            model = mapModel;
            ArenaNodeBase changedNode = null;
            for (int i = 0; i < mapModel.Nodes.Count; i++)
            {
                nodes[i].FeaturedGame = mapModel.Nodes[i].FeaturedGame;
                if (changedNodeIndex == i)
                {
                    changedNode = nodes[i];
                    changedNode.UpdateNode(mapModel.Nodes[i], true);
                }
                else
                {
                    nodes[i].UpdateNode(mapModel.Nodes[i], false);
                }
            }
            UpdateNodeSelection();
            return changedNode;
        }

        private void UpdateNodeSelection()
        {
            // The button also fades fully in when interactable and out otherwise, so it must carry
            // a CanvasGroupFader.
            playButton.interactable = (selectedAdventureNodeIndex != -1);
            playButton.gameObject.SetActive(true);
            
            if ((playButton.interactable))
			{
				playButton.gameObject.GetComponent<CanvasGroupFader>().FadeTo(1);
			}
            else 
			{
				playButton.gameObject.GetComponent<CanvasGroupFader>().FadeTo(0);
			}
            
            for (var i = 0; i < nodes.Length; i++)
            {
                nodes[i].UpdateSelection(i == selectedAdventureNodeIndex);
            }
        }

        public override IEnumerator AnimateRankUp()
        {
            // The cast requires player to be an ArenaPlayerNode.
            yield return StartCoroutine(((ArenaPlayerNode)player).AnimateRankUp());
        }

        protected override void handlePlayClick()
        {
            int selectedIndex = selectedAdventureNodeIndex;
            var adventureProvider = AdventureProvider.Find();
            // Nothing happens with no selection or when a matchmaking session already exists.
            if (selectedIndex >= 0 && Finder.FindOrThrow<MatchmakingProvider>().Current == null)
            {
                foreach(var n in nodes) {
                    // Every node must carry a SphereCollider, or GetComponent returns null here.
                    n.GetComponent<SphereCollider>().enabled = false;
                }
                // A featured opponent marks the player node as featured too; nothing here clears
                // that flag.
                if (nodes[selectedIndex].FeaturedGame) {
                    player.FeaturedGame = true;
                }
                playButton.interactable = false;
                backButton.interactable = false;
                settingsButton.interactable = false;
                StartCoroutine(selectNode(adventureProvider.SelectedAdventure, selectedIndex));
            }
        }
    }
}
