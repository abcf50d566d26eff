using System;
using System.Collections.Generic;
using UnityEngine;
using solnerex.core;
using solnerex.core.data.providers;
using solnerex.core.session;

[RequireComponent(typeof(SessionProvider))]
public class HydraSessionOptions : DataProvider, cardinal.src.ISessionOptions
{
	SessionProvider session;
	
	VersionedProperty<Model> _model;

	/// <summary>
	/// The model is built lazily; a disconnect clears it, so the next read takes the current
	/// session's options.
	/// </summary>
	void Start() {
		session = GetComponent<SessionProvider>();
		session.AddListener<SessionProvider.Disconnected>(handleDisconnected);
		_model = new VersionedProperty<Model>(markDirty);
	}

	void handleDisconnected() {
		model = null;
	}

	void assertInitialized() {
		// Reading any flag before the session is initialized throws.
		if(!Initialized) {
			throw new InvalidOperationException();
		}

		if(model == null) {
			model = new Model(session.Session.Options);
		}
	}
	
	public override bool Initialized {
		get {
			return session != null && session.Initialized;
		}
		// Initialized follows the session and cannot be set.
		protected set {
			throw new NotSupportedException();
		}
	}
	
	public bool DeckValidationEnabled {
		get {
			assertInitialized();
			return model.DeckValidationEnabled;
		}
	}
	
	public bool CampaignEnabled {
		get {
			assertInitialized();
			return model.CampaignEnabled;
		}
	}
	
	
	Model model {
		get {
			return _model.Value;
		}
		set {
			_model.Value = value;
		}
	}
	
	class Model
	{
		public readonly bool DeckValidationEnabled;
		public readonly bool CampaignEnabled;
		
		public Model(IDictionary<string, string> options) {
			string value;
			
			// A missing key means false; a present value must parse as true or false, ignoring
			// case, or bool.Parse throws FormatException.
			if(options.TryGetValue("deckValidationEnabled", out value)) {
				DeckValidationEnabled = bool.Parse(value);
			}
			else {
				DeckValidationEnabled = false;
			}

			if(options.TryGetValue("campaignEnabled", out value)) {
				CampaignEnabled = bool.Parse(value);
			}
			else {
				CampaignEnabled = false;
			}
		}
	}

	/// <summary>
	/// How long after a tournament's end its leaderboards are held back, from the session's
	/// "leaderboardBuffer" option in milliseconds; none when the option is missing.
	/// </summary>
	public TimeSpan LeaderboardBuffer {
		get {
			assertInitialized();
			string value;
			return session.Session.Options.TryGetValue("leaderboardBuffer", out value) ? TimeSpan.FromMilliseconds(long.Parse(value)) : TimeSpan.Zero;
		}
	}

	/// <summary>
	/// The login screen's theme, from the session's "loginTheme" option; null before the session
	/// is up or when the option is missing (the login screen then shows its default layout).
	/// </summary>
	public string LoginTheme {
		get {
			string value;
			return Initialized && session.Session.Options.TryGetValue("loginTheme", out value) ? value : null;
		}
	}
}
