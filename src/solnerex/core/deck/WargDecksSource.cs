using System.Collections.Generic;
using solnerex.core.attributes;
using solnerex.core.data.@async;
using solnerex.core.deck.commands;
using solnerex.core.errorInfo;
using solnerex.core.session;

namespace solnerex.core.deck
{
    /// <summary>
    /// The account's decks from the server: Request sends GetDecks and DecksRetrieved fills the
    /// list. A saved deck the list holds takes the stored copy (DeckSaved), and one saved as
    /// deleted leaves the list. New decks come in through Create, made by the factory. A failed
    /// retrieval goes to the error handler, if any; a disconnect empties the list until the next
    /// Request.
    /// </summary>
    public class WargDecksSource : WargSource, IDeckSource
    {
        readonly IDeckFactory factory;
        readonly IHandleErrorInfo errorHandler;
        readonly Dictionary<DeckID, DeckComponent> decks = new Dictionary<DeckID, DeckComponent>();
        readonly ReadOnlyDictionary<DeckID, DeckComponent> readOnlyDecks;
        bool loading;
        ulong version = 1;

        public WargDecksSource(SessionProvider sessionProvider, IDeckFactory factory, IHandleErrorInfo errorHandler = null) : base(sessionProvider)
        {
            this.factory = factory;
            this.errorHandler = errorHandler;
            readOnlyDecks = new ReadOnlyDictionary<DeckID, DeckComponent>(decks);
            sessionProvider.AddListener<DecksRetrieved>(onDecksRetrieved);
            sessionProvider.AddListener<DeckRetrievalFailed>(onDeckRetrievalFailed);
            sessionProvider.AddListener<DeckSaved>(onDeckSaved);
            sessionProvider.AddListener<SessionProvider.Disconnected>(onDisconnected);
        }

        public override void Initialize() {}

        public bool Initialized { get; private set; }

        public ulong Version
        {
            get { return version; }
        }

        public ReadOnlyDictionary<DeckID, DeckComponent> All
        {
            get { return readOnlyDecks; }
        }

        public void Request()
        {
            if (!Initialized && !loading)
            {
                sessionProvider.WriteSimpleMessage("GetDecks");
                loading = true;
            }
        }

        /// <summary>
        /// A deck the list holds already is updated in place and handed back.
        /// </summary>
        public DeckComponent Create(SerializableDeck deck)
        {
            DeckComponent held;
            if (decks.TryGetValue(deck.DeckID, out held))
            {
                held.UpdateWith(deck);
            }
            else
            {
                held = factory.Create(deck);
                decks.Add(deck.DeckID, held);
            }
            version++;
            return held;
        }

        void onDecksRetrieved(DecksRetrieved msg)
        {
            decks.Clear();
            foreach (SerializableDeck deck in msg.Decks)
            {
                decks[deck.DeckID] = factory.Create(deck);
            }
            Initialized = true;
            loading = false;
            version++;
        }

        void onDeckRetrievalFailed(DeckRetrievalFailed msg)
        {
            loading = false;
            if (errorHandler != null)
            {
                errorHandler.Handle(ErrorInfo.ERROR_GENERIC);
            }
        }

        void onDeckSaved(DeckSaved msg)
        {
            DeckComponent held;
            if (!decks.TryGetValue(msg.Deck.DeckID, out held))
            {
                return;
            }
            if (msg.Deck.Attributes.GetAttribute(CoreAttributes.IsDeleted).Value == true)
            {
                decks.Remove(msg.Deck.DeckID);
            }
            else
            {
                held.UpdateWith(msg.Deck);
            }
            version++;
        }

        void onDisconnected(SessionProvider.Disconnected evt)
        {
            decks.Clear();
            Initialized = false;
            loading = false;
            version++;
        }
    }
}
