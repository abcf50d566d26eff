/*
 * Versioned model that holds a localization key and format arguments and resolves them to display
 * text lazily through L.LT. cachedDisplay records the localizer version the text was built for.
 * Reading DisplayText or Version re-resolves the text whenever L.Localizer.Version differs from
 * that stamp. The Set and Clear methods reset the stamp to 0 to force a refresh. Implicit
 * conversions treat strings and LocalizableText IDs as keys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace solnerex.core.localization {
	public class LocalizedString : VersionedModel {
		#region constructors
		public LocalizedString() { }

		public LocalizedString(string key, params object[] args) {
			Set(key, args);
		}
		#endregion constructors

		#region properties
		IList<object> _Args;
		string _DisplayText;

		public string Key { get; private set; }

		public IList<object> Args {
			get {
				// The read-only wrapper is created once over the live args list, so it reflects
				// later Set calls.
				if (_Args == null)
					_Args = args.AsReadOnly();
				return _Args;
			}
		}

		public string DisplayText {
			get {
				updateDisplayText();
				return _DisplayText;
			}
			private set {
				if (_DisplayText != value) {
					_DisplayText = value;
					markDirty();
				}
			}
		}

		ulong cachedDisplay;
		#endregion properties

		#region editing state
		readonly List<object> args = new List<object>();

		public void Set(string key) {
			// Resets only when the key changes or old arguments exist, so setting the same bare
			// key twice keeps the cached text.
			if (Key != key || args.Count > 0) {
				Key = key;
				args.Clear();
				cachedDisplay = 0;
			}
		}

		public void Set(string key, params object[] args) {
			// Argument contents are not compared, so calling again with the same non-empty
			// arguments still forces a refresh.
			if (Key != key || this.args.Count != 0 || args.Length != 0) {
				Key = key;
				this.args.Clear();
				this.args.AddRange(args);
				cachedDisplay = 0;
			}
		}

		public void Clear() {
			Key = null;
			args.Clear();
			cachedDisplay = 0;
		}

		public void Set(LocalizableText text) {
			if (text == null)
				Clear();
			else
				Set(trimKey(text.ID));
		}
		#endregion editing state

		#region VersionedModel
		void updateDisplayText() {
			if (cachedDisplay != L.Localizer.Version) {
				cachedDisplay = L.Localizer.Version;
				// Assigned through the setter, which marks the model dirty only when the resolved
				// text differs.
				DisplayText = L.LT(Key, args.ToArray());
			}
		}

		public override ulong Version {
			get {
				updateDisplayText();
				return base.Version;
			}
		}
		#endregion VersionedModel

		#region OOB
		public override string ToString() {
			return DisplayText;
		}

		public static implicit operator string(LocalizedString other) {
			return other == null ? null : other.DisplayText;
		}

		/// <summary>
		/// A plain string becomes a key with no arguments, not literal display text.
		/// </summary>
		public static implicit operator LocalizedString(string other) {
			return other == null ? null : new LocalizedString(other);
		}

		public static implicit operator LocalizedString(LocalizableText other) {
			return other == null ? null : new LocalizedString(trimKey(other.ID));
		}

		public static bool IsNullOrEmpty(LocalizedString ls) {
			return ls == null || String.IsNullOrEmpty(ls.Key);
		}
		#endregion OOB

		#region static members
		static string trimKey(string key) {
			// Strips '$' from both ends, so "$TITLE$" becomes "TITLE"; a null or empty key is
			// returned unchanged.
			if (!String.IsNullOrEmpty(key))
				key = key.Trim('$');
			return key;
		}
		#endregion static members
	}
}
