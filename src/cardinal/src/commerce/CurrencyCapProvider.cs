/*
 * Requests per-currency caps over the session once asked, and serves them by currency id. Nothing
 * is sent until IAsyncData.Request has been called, the session is initialized and no request is
 * in flight; a later Connected event retries. A caps reply replaces the whole table and marks the
 * provider initialized. Disconnected empties the table and resets both flags, so the next
 * connection asks again. A version counter rises on each change for pollers.
 */
using System.Collections.Generic;

namespace cardinal.src.commerce
{
    using cardinal.src.commerce.messages.incoming;
    using cardinal.src.commerce.messages.outgoing;
    using cardinal.src.commerce.serialization;
    using solnerex.core;
    using solnerex.core.data.providers;
    using solnerex.core.data.@async;
    using solnerex.core.session;

    public struct CurrencyCap
    {
        public int CurrencyName;
        public int HardLimit;
        public int MessageAt;

        public CurrencyCap(SerializableCurrencyCap serial)
        {
            this.CurrencyName = serial.Currency;
            this.HardLimit = serial.HardLimit;
            this.MessageAt = serial.MessageAt;
        }
    }

    public class CurrencyCapProvider : UnityEngine.MonoBehaviour, IAsyncData, IVersionedModel
    {
        public bool Initialized { get; private set; }

        private SessionProvider session;
        private bool requested;
        private bool loading;
        private readonly Dictionary<int, CurrencyCap> caps = new Dictionary<int, CurrencyCap>();

        private void assertInitialized()
        {
            if (!Initialized)
            {
                throw new System.InvalidOperationException("CurrencyCapProvider not initialized!");
            }
        }

        private void Start()
        {
            Finder.FindOrThrow(out session);
            session.AddListener<SessionProvider.Disconnected>(clear);
            session.AddListener<SessionProvider.Connected>(requestIfNeeded);
            session.AddListener<HydraCurrencyCaps>(handle);

            // Covers a Request that arrived before Start; before Start the session is null, so
            // requestIfNeeded sends nothing.
            requestIfNeeded();
        }

        private void clear()
        {
            Initialized = false;
            loading = false;
            caps.Clear();
            markDirty();
        }

        /// <summary>
        /// Throws before the first caps reply; after it, returns null for a currency with no cap
        /// entry.
        /// </summary>
        public CurrencyCap? GetCap(int currencyName)
        {
            assertInitialized();
            CurrencyCap cap;
            return caps.TryGetValue(currencyName, out cap) ? new CurrencyCap?(cap) : default(CurrencyCap?);
        }

        private void handle(HydraCurrencyCaps msg)
        {
            // Clearing first also resets loading, so a later request can be sent. Initialized is
            // set only after the table is filled.
            clear();
            if (msg.Caps != null)
            {
                foreach (var cap in msg.Caps)
                {
                    // A later entry for the same currency overwrites an earlier one.
                    this.caps[cap.Currency] = new CurrencyCap(cap);
                }
            }

            markDirty();
            Initialized = true;
        }

        void IAsyncData.Request()
        {
            this.requested = true;
            requestIfNeeded();
        }

        private void requestIfNeeded()
        {
            if (requested && session != null && session.Initialized && !loading)
            {
                loading = true;
                session.Write(new HydraRequestCurrencyCaps());
            }
        }

        #region VersionedModel Implementation

        private ulong version = 1;

        public ulong Version { get { return version; } }

        private void markDirty()
        {
            version++;
        }

        #endregion VersionedModel Implementation
    }
}
