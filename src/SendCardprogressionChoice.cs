/*
 * Command that sends the player's card progression choice, from one archetype to another, over the
 * session and waits for the reply. execute first waits for an offer to appear on the account. It
 * then subscribes to the success and failure events, writes the choice, and yields each frame
 * until a handler clears awaitingResponse or the session stops being initialized. After a success
 * it also waits until the account's offer is cleared. A failure reason is turned into an ErrorInfo
 * code, which Status returns.
 */
using System;
using System.Collections;
using System.Linq;
using solnerex.core;
using solnerex.core.commands;
using hydra.cardProgression.messages.incoming;
using solnerex.core.session;
using solnerex.core.account;
using cardinal.src.account;
using hydra.cardProgression.messages.outgoing;
using solnerex.core.archetypes;
using solnerex.core.events;
using UnityEngine;

public class SendCardProgressionChoice : Command, IFailable
{
	readonly ArchetypeID from;

	readonly ArchetypeID to;

	ErrorInfo status = ErrorInfo.NONE;

	/// <summary>
	/// Failure codes are this base plus a reason offset from 1 to 7. For example, UnownedArchetype
	/// gives 2430002, and an unrecognised reason adds 0, which gives 2430000.
	/// </summary>
	const int CARD_PROGRESSION_FAILED_CODE                  = 2430000;
	const int CARD_PROGRESSION_CANNOT_GET_DECKS				= 1;
	const int CARD_PROGRESSION_UNOWNED_ARCHETYPE			= 2;
	const int CARD_PROGRESSION_INVALID_SELECTION			= 3;
	const int CARD_PROGRESSION_CANNOT_UPDATE_COLLECTION		= 4;
	const int CARD_PROGRESSION_NO_OFFER_ON_ACCOUNT			= 5;
	const int CARD_PROGRESSION_CANNOT_RETREIVE_ACCOUNT		= 6;
	const int CARD_PROGRESSION_WRONG_ATTRIBUTE_RECIEVED		= 7;
	/// <summary>
	/// Set just before the write and cleared by either handler; the wait loop in execute polls it.
	/// </summary>
	bool awaitingResponse;

	public SendCardProgressionChoice(ArchetypeID from, ArchetypeID to)
	{
		if (from == null || to == null)
		{
			throw new ArgumentNullException();
		}

		this.from = from;
		this.to = to;
	}

	#region implemented abstract members of Command
	protected override IEnumerator execute()
	{
		var sessionProvider = Finder.FindOrThrow<SessionProvider>();
		var account = Finder.FindOrThrow<AccountProvider>();

		var offer = account.Account.GetOne<CardProgressionOfferData>();

		// The choice is only sent once the account holds an offer. This wait also ends if the
		// session stops being initialized.
		if (offer.Offer == null)
		{
			while (sessionProvider.Initialized && offer.Offer == null)
			{
				yield return null;
			}
		}
		if (sessionProvider.Initialized)
		{
			// Listeners are added before the write and removed after the wait, however the wait
			// ended.
			sessionProvider.AddListener<CardProgressionFailed>(handle);
			sessionProvider.AddListener<CardProgressionSucceeded>(handle);
			
			awaitingResponse = true;
			sessionProvider.Write(new CardProgressionChoice(from, to));
			while (sessionProvider.Initialized && awaitingResponse)
			{
				yield return null;
			}
			
			sessionProvider.RemoveListener<CardProgressionFailed>(handle);
			sessionProvider.RemoveListener<CardProgressionSucceeded>(handle);
			
			// After a success the account's offer is expected to go away, so the command keeps
			// running until the account shows the choice was taken.
			if (sessionProvider.Initialized && status.Succeeded && offer.Offer != null)
			{
				while (account.Initialized && offer.Offer != null)
				{
					yield return null;
				}
			}
			
			if (!sessionProvider.Initialized)
			{
				Debug.LogWarning("Disconnected during CardProgressionOffer");
			}
		}
	}
	#endregion
	void handle(CardProgressionSucceeded evt)
	{
		this.awaitingResponse = false;
	}
	
	void handle(CardProgressionFailed evt)
	{
		awaitingResponse = false;

		int errCode = 0;
		switch ((string)evt.Reason)
		{
		case "com.sylevia.hydra.event.service.CardProgression.CouldntGetDecks\uFEFF":
			errCode = CARD_PROGRESSION_CANNOT_GET_DECKS;
			break;
		case "com.sylevia.hydra.event.service.CardProgression.UnownedArchetype":
			errCode = CARD_PROGRESSION_UNOWNED_ARCHETYPE;
			break;
		case "com.sylevia.hydra.event.service.CardProgression.InvalidSelection":
			errCode = CARD_PROGRESSION_INVALID_SELECTION;
			break;
		case "com.sylevia.hydra.event.service.CardProgression.CouldntUpdateCollection":
			errCode = CARD_PROGRESSION_CANNOT_UPDATE_COLLECTION;
			break;
		case "com.sylevia.hydra.event.service.CardProgression.NoOfferOnAccount":
			errCode = CARD_PROGRESSION_NO_OFFER_ON_ACCOUNT;
			break;
		case "com.sylevia.hydra.event.service.CardProgression.CouldntRetrieveAccount":
			errCode = CARD_PROGRESSION_CANNOT_RETREIVE_ACCOUNT;
			break;
		case "com.sylevia.hydra.event.service.CardProgression.WrongAttributeReceived":
			errCode = CARD_PROGRESSION_WRONG_ATTRIBUTE_RECIEVED;
			break;
		}

		status = new ErrorInfo {
			Code = CARD_PROGRESSION_FAILED_CODE + errCode
		};
	}
	
	public ErrorInfo Status ()
	{
		return status;
	}

}
