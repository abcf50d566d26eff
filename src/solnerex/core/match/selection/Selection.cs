/*
 * A Unity component that runs one selection offer at a time. BeginOffer builds a root node from a
 * SelectionMessage through a replaceable factory, subscribes to the root's events, enters it and
 * announces it. Each choice node the root later reports goes to every registered responder whose
 * type the node's runtime type can be assigned to. When the root reports its selection sent, or
 * EndOffer is called directly, SelectionEnded listeners hear first. Then the subscriptions are
 * dropped and the offer and message are cleared, so the next BeginOffer can run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using solnerex.core.match.selection.messages;
using Object = UnityEngine.Object;

namespace solnerex.core.match.selection
{
    public class Selection : MonoBehaviour
    {
        //
        // Properties
        //
    
        // Whether to do logging into Unity's console.
        public bool Logging;
    
        // The selection offer currently being processed.
        public SelectionMessage OfferMessage { get; private set; }
    
        // The selection offer currently being processed.
        public ISelectionRoot CurrentOffer { get; private set; }

        // The node in an offer which is currently being considered for selection. May be null.
        public ISelectionNode CurrentChoice
        { 
            get { return CurrentOffer == null ? null : CurrentOffer.Current; }
        }



        //
        // Fields
        //

        private ISelectionNodeFactory factory = new SelectionNodeFactory();
        /// <summary>
        /// Starts with an empty handler so the event can be raised without a null check.
        /// </summary>
        private event Action<ISelectionRoot> onSelectionEnded = delegate { };
        /// <summary>
        /// Keyed by the exact T given at registration; each value is one multicast Action&lt;T&gt;
        /// combining every responder registered for that type.
        /// </summary>
        private readonly Dictionary<Type, Delegate> choiceResponders = new Dictionary<Type, Delegate>();



        //
        // Methods: Unity
        //

        // Get the current Selection object. This method should only be called at runtime.
        public static Selection Get()
        {
            return Finder.FindOrThrow<Selection>();
        }



        //
        // Methods: Public
        //

        // Add a delegate for a choice node type.
        public void RegisterResponder<T>(Action<T> responder)
            where T : ISelectionNode
        {
            Delegate existing;
            if (choiceResponders.TryGetValue(typeof(T), out existing))
            {
                // Combine appends, so responders for one type run in registration order, and a
                // delegate registered twice runs twice.
                choiceResponders[typeof(T)] = Delegate.Combine(existing, responder);
            }
            else
            {
                choiceResponders.Add(typeof(T), responder);
            }
        }

        // Remove a delegate for a choice node type.
        public void UnregisterResponder<T>(Action<T> responder)
                where T : ISelectionNode
        {
            // T must have been registered, or the indexer throws KeyNotFoundException; Remove
            // drops the last matching entry and yields null once none are left.
            choiceResponders[typeof(T)] = Delegate.Remove(choiceResponders[typeof(T)], responder);
            if (choiceResponders[typeof(T)] == null)
            {
                // Dropping the emptied entry keeps newChoice from calling DynamicInvoke on a null
                // value.
                choiceResponders.Remove(typeof(T));
            }
        }

        /// <summary>
        /// Only offers begun after this call use the new factory; the current root keeps its nodes.
        /// </summary>
        public void OverrideFactory(ISelectionNodeFactory factory)
        {
            this.factory = factory;
        }

    
        public event Action<ISelectionRoot> SelectionEnded
        {
            add { onSelectionEnded += value; }
            remove { onSelectionEnded -= value; }
        }
    
        public void BeginOffer(SelectionMessage offer)
        {
            if (CurrentOffer != null)
            {
                // Callers must call EndOffer first, as SelectionOffer does.
                throw new InvalidOperationException("Only one selection may be offered at one time.");
            }
            
            OfferMessage = offer;
            CurrentOffer = factory.GetSelection(offer);
            // Subscribing before Enter means any choice the root reports while entering still
            // reaches newChoice.
            beginListeningToOffer(CurrentOffer);
            CurrentOffer.Enter(false);
            // The root itself is announced as the first choice, so responders for its type see it.
            newChoice(CurrentOffer);
        }
    
        public void EndOffer()
        {
            if (CurrentOffer != null)
            {
                // Listeners run while CurrentOffer and OfferMessage are still set, so they can
                // read both.
                onSelectionEnded(CurrentOffer);
                stopListeningToOffer(CurrentOffer);
                CurrentOffer = null;
                OfferMessage = null;
            }
        }
    
    
    
        //
        // Methods: Private
        //
    
        private void beginListeningToOffer(ISelectionRoot offer)
        {
            // Works on CurrentOffer rather than the argument, so BeginOffer must set CurrentOffer
            // before calling this.
            CurrentOffer.OnSelectionSent += offerSent;
            CurrentOffer.OnChoiceEntered += newChoice;
        }
        
        private void stopListeningToOffer(ISelectionRoot offer)
        {
            // EndOffer calls this before clearing CurrentOffer, which it depends on.
            CurrentOffer.OnSelectionSent -= offerSent;
            CurrentOffer.OnChoiceEntered -= newChoice;
        }
    
        private void newChoice(ISelectionNode choice)
        {
            if (Logging)
            {
                Debug.Log(string.Format("Entering a '{0}' selection node.", choice.GetType()));
            }

            var type = choice.GetType();
            foreach (var pair in choiceResponders)
            {
                // IsAssignableFrom also matches base types and interfaces. An
                // ArchetypeCustomChoiceInfoNode therefore reaches responders registered for
                // ISingleIntegerChoice or IArchetypeCustomChoice as well.
                if (pair.Key.IsAssignableFrom(type))
                {
                    // DynamicInvoke calls every delegate combined under this key through
                    // reflection.
                    pair.Value.DynamicInvoke(choice);
                }
            }
        }
    
        private void offerSent()
        {
            // A sent selection closes the offer at once, which raises SelectionEnded.
            EndOffer();
        }
    }
}
