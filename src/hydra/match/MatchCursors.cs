/*
 * Picks the mouse cursor from whose turn it is, the type and step of the current offer, dragging,
 * and whether the pointer is over a selectable entity. UpdateSelection is called from outside with
 * the current offer and does nothing until Start has found its dependencies after the match data
 * is initialized. The name goes to the CursorManager only when it changes and never on mobile. The
 * cursor is set back to Point on destroy, except while the application is quitting.
 */
using System.Collections;

using UnityEngine;

using cardinal.match.data;
using cardinal.match.selection;
using cardinal.src.match;
using cardinal.src.match.selection;
using cardinal.src.match.selection.revealDialog;
using solnerex.core.account;

using solnerex.core;
using solnerex.core.client;
using solnerex.core.data.providers;
using solnerex.core.ids;
using solnerex.core.match;

namespace hydra.match
{
    public class MatchCursors : MonoBehaviour, IApplicationQuitHandler
    {
        private HydraSelectionControl selection;
        private HydraMatchData match;
        private HydraDragToPlay dragToPlay;
        private PlaymatActivePlayer activePlayer;
        
        private CursorManager cursors;
        private RevealControl reveal;
        private bool initialized = false;
        
        private string _cursor;
        
        /// <summary>
        /// Set by the application-quit callback so that OnDestroy leaves the cursor alone during
        /// shutdown.
        /// </summary>
        private bool quitting = false;
        
        private IEnumerator Start()
        {
            cursors = CursorManager.Find();
            // Sets the default cursor before waiting on match data, so a cursor is shown during
            // that wait.
            cursor = "Point";
            
            DataProvider.Get<HydraMatchData>(out match);
            while(!match.Initialized)
            {
                yield return null;
            }
            
            selection = Finder.FindOrThrow<HydraSelectionControl>();
            dragToPlay = Finder.FindOrThrow<HydraDragToPlay>();
            reveal = Finder.FindOrThrow<RevealControl>();
            activePlayer = match.Entities.Playmat.GetOne<PlaymatActivePlayer>();
            initialized = true;
        }
        
        /// <summary>
        /// The setter pushes a value to the CursorManager only when it differs from the current
        /// one.
        /// </summary>
        private string cursor
        {
            get { return _cursor; }
            set
            {
                if(_cursor != value)
                {
                    _cursor = value;
                    updateCursor();
                }
            }
        }
        
        private void updateCursor()
        {
            if(cursors != null && !Application.isMobilePlatform)
            {
                cursors.SetCursor(cursor);
            }
        }

        private bool revealIsOpen()
        {
            return reveal.Initialized && reveal.Model.State != RevealState.Off;
        }
        
        /// <summary>
        /// Example: with no running offer, it is Point on the local player's turn and
        /// MagnifyingGlass otherwise. A running target offer at step Two with no reveal open gives
        /// Grab while dragging, else Sword; Point becomes Hand and Sword becomes HighlightedSword
        /// when the entity under the mouse is selectable.
        /// </summary>
        public void UpdateSelection(OfferLogic offer)
        {
            if(initialized)
            {
                string updatedCursor;
                if (offer == null || !offer.Running)
                {
                    if (activePlayer.ActivePlayer == match.SelfAccountID)
                    {
                        updatedCursor = "Point";
                    }
                    else
                    {
                        updatedCursor = "MagnifyingGlass";
                    }
                }
                else
                {
                    if(offer is MulliganOfferLogic)
                    {
                        updatedCursor = "Point";
                    }
                    else if(offer is SelectionWithTargets)
                    {
                        SelectionWithTargets targetOffer = (SelectionWithTargets)offer;
                        // Any other step, or an open reveal, falls back to Point.
                        if(targetOffer.Step == SelectionWithTargets.Steps.Two && !revealIsOpen())
                        {
                            if(dragToPlay.Dragging)
                            {
                                updatedCursor = "Grab";
                            }
                            else
                            {
                                updatedCursor = "Sword";
                            }
                        }
                        else
                        {
                            updatedCursor = "Point";
                        }
                    }
                    else
                    {
                        updatedCursor = "Sword";
                    }
                    // This upgrade is applied only while an offer is running; Grab and
                    // MagnifyingGlass are never upgraded.
                    if(selection.Indicators.Selectable.Count > 0)
                    {
                        if(updatedCursor == "Point" || updatedCursor == "Sword")
                        {
                            EntityComponent entity = selection.GetMouseEntity();
                            if(entity != null && selection.Indicators.Selectable.Contains(entity.EntityID))
                            {
                                if(updatedCursor == "Point")
                                {
                                    updatedCursor = "Hand";
                                }
                                else if(updatedCursor == "Sword")
                                {
                                    updatedCursor = "HighlightedSword";
                                }
                            }
                        }
                    }
                }
                cursor = updatedCursor;            	
            }
        }
        void IApplicationQuitHandler.HandleApplicationQuit()
        {
            quitting = true;
        }

        private void OnDestroy()
        {
            // Skipped during application quit, so shutdown does not reach the CursorManager.
            if(!quitting)
            {
                cursor = "Point";
            }
        }
    }
}
