/*
 * Holds the player's promo codes, grouped by code type and sorted ordinally within each group, and
 * fetches them from the server over the session. A fetch goes out only after Request has been
 * called, while the session is initialized and no fetch is pending; each connection retries it,
 * and a disconnect wipes the data. A full list replaces everything, while a single new code is
 * merged only after the full list has arrived. Version increments on every change so listeners can
 * detect updates.
 */
using System;
using System.Collections.Generic;
using cardinal.src.crossMarketing.data;
using cardinal.src.crossMarketing.messages.incoming;
using cardinal.src.crossMarketing.messages.outgoing;
using solnerex.core;
using solnerex.core.data.@async;
using solnerex.core.data.providers;
using solnerex.core.session;
using UnityEngine;
using hydra.enums;
using System.Linq;

namespace cardinal.src.crossMarketing {
	public class PromoCodesProvider : MonoBehaviour, IAsyncData {
		private SessionProvider sessionProvider;

		private Dictionary<string, List<PromoCode>> codes = new Dictionary<string, List<PromoCode>>();

		public bool Initialized { get; private set; }

		private bool requested;
		private bool loading;
		private ulong version = 1;

		void Start() {
			Finder.FindOrThrow(out sessionProvider);

			sessionProvider.AddListener<SessionProvider.Disconnected>(clear);
			sessionProvider.AddListener<SessionProvider.Connected>(requestIfNeeded);
			sessionProvider.AddListener<PromoCodes>(handle);
			sessionProvider.AddListener<NewPromoCode>(handle);
		}

		private void clear() {
			bool wasInitialized = Initialized;
			Initialized = false;
			loading = false;
			codes.Clear();
			if(wasInitialized) {
				// Should only be true if we were previously initialized
				markDirty();
			}
		}

		void IAsyncData.Request() {
			requested = true;
			requestIfNeeded();
		}

		private void requestIfNeeded() {
			if(requested && !loading && sessionProvider.Initialized) {
				loading = true;
				sessionProvider.Write(new GetPromoCodes());
			}
		}

		private void handle(PromoCodes msg) {
			loading = false;
			Initialized = true;

			codes.Clear();
			// Each type gets its own sorted list, so GetCode returns the ordinally smallest code:
			// codes B2 and A9 of one type yield A9.
			foreach(IGrouping<string, PromoCode> group in msg.Codes.GroupBy((code) => code.CodeType)) {
				List<PromoCode> list = new List<PromoCode>(group);
				list.Sort(sortByCode);
				codes.Add(group.Key, list);
			}

			markDirty();
		}

		private void handle(NewPromoCode msg) {
			// A single code that arrives before the full list is dropped; the full list clears and
			// rebuilds the dictionary anyway.
			if(Initialized) {
				List<PromoCode> list;
				if(codes.TryGetValue(msg.Code.CodeType, out list)) {
					list.Add(msg.Code);
					list.Sort(sortByCode);
				}
				else {
					// A new list holding one code needs no sort.
					list = new List<PromoCode>();
					codes.Add(msg.Code.CodeType, list);
					list.Add(msg.Code);
				}
				markDirty();
			}
		}

		private void assertInitialized() {
			if(!Initialized) {
				throw new InvalidOperationException("PromoCodes not initialized!");
			}
		}

		private static int sortByCode(PromoCode a, PromoCode b) {
			return string.CompareOrdinal(a.Code, b.Code);
		}

		/// <summary>
		/// Unlike GetCode, this does not assert initialization; before loading it returns false
		/// because the dictionary is empty.
		/// </summary>
		public bool HasCode(string codeType) {
			return codes.ContainsKey(codeType);
		}

		public string GetCode(string codeType) {
			assertInitialized();

			List<PromoCode> list;

			// Lists are never stored empty, so index 0 exists whenever the type is present.
			return codes.TryGetValue(codeType, out list) ? list[0].Code : null;
		}

		private void markDirty() {
			version++;
		}

		public ulong Version {
			get { return version; }
		}
	}
}
