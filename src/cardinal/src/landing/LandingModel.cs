/*
 * Holds landing-screen state for the session: how the landing screen should open and which
 * one-time screens the player has acknowledged. It opens to the default view, to game modes, or to
 * deck select with a PvP flag and an auto-selected deck. A session disconnect resets the open mode
 * and clears every seen flag.
 */
using solnerex.core;
using solnerex.core.account;
using solnerex.core.deck;
using solnerex.core.session;
using cardinal.src.account;

namespace cardinal.src.landing
{
	public class LandingModel : UnityEngine.MonoBehaviour
	{
		public enum OpenModes
		{
			Default,
			GameModes,
			DeckSelect,
		}
		
		private bool? isPvp = null;
		private DeckID autoSelectedDeck = null;
		
		public OpenModes OpenMode { get; private set; }
		
		public bool SeenRankedCountdown { get; private set; }
		public bool SeenQuests { get; private set; }
		public bool SeenEntitlements { get; private set; }
		
		private bool seenLanding;
		public bool SkipLanding
		{
			// Reads the account found in Start, so this is only usable once Start has run.
			get { return seenLanding || account.Account.GetOne<FeatureLocks>().LandingSceneLocked; }
		}
		
		private AccountProvider account;
		
		private void Start()
		{
			Finder.FindOrThrow<SessionProvider>().AddListener<SessionProvider.Disconnected>(disconnected);
			Finder.FindOrThrow<AccountProvider>(out account);
		}
		
		public void AcknowledgeRankedCountdown()
		{
			SeenRankedCountdown = true;
		}
		
		public void AcknowledgeQuests()
		{
			SeenQuests = true;
		}
		
		public void AcknowledgeEntitlements()
		{
			SeenEntitlements = true;
		}
		
		public bool GetDeckSelectIsPvp()
		{
			// Throws InvalidOperationException unless OpenToDeckSelect has set isPvp since the
			// last Clear.
			return isPvp.Value;
		}
		
		public DeckID GetAutoSelectedDeck()
		{
			return autoSelectedDeck;
		}
		
		private void disconnected()
		{
			// Clear resets only the open mode and the deck choice; the seen flags are reset
			// separately below.
			Clear();
			
			SeenQuests = false;
			SeenRankedCountdown = false;
			seenLanding = false;
			SeenEntitlements = false;
		}
		
		public void MarkLandingSeen()
		{
			seenLanding = true;
		}
		
		public void AcknowledgeAll()
		{
			seenLanding = true;
			SeenEntitlements = true;
			SeenQuests = true;
			SeenRankedCountdown = true;
		}
		
		public void Clear()
		{
			OpenMode = OpenModes.Default;
			isPvp = null;
			autoSelectedDeck = null;
		}
		
		public void OpenToGameModes()
		{
			// Each Open call clears first, so a PvP flag or deck from an earlier deck-select open
			// does not carry over.
			Clear();
			OpenMode = OpenModes.GameModes;
		}
		
		public void OpenToDeckSelect(bool isPvp, DeckID autoSelectedDeck)
		{
			Clear();
			OpenMode = OpenModes.DeckSelect;
			this.isPvp = isPvp;
			this.autoSelectedDeck = autoSelectedDeck;
		}
	}
}
