/*
 * Asks the server to open one product by archetype ID and waits frame by frame for an opened
 * event, an opened-failure event or a disconnect. On success it copies each returned archetype's
 * composition, tags it as unrevealed and new, and appends the results in random order to the
 * openedContents list supplied by the caller. On a server failure it shows a generic failure
 * message dialog. On a disconnect it skips that dialog, but FailMessage and status are still
 * recorded.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using cardinal.src.dialogs;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.commands;
using solnerex.core.collection;
using solnerex.core.data.providers;
using solnerex.core.session;
using solnerex.core.archetypes;

// subscribed to the message:
using solnerex.core.commerce.messages.incoming;

// to respond with the message:
using solnerex.core.commerce.messages.outgoing;


using hydra.commerce.data;
using hydra.collection.data;

using CommerceErrorCodes = solnerex.core.commerce.CommerceErrorCodes;

namespace hydra.commerce.commands
{

	public class OpenProductCommand : Command, IFailable
	{
		/// <summary>
		/// Supplied by the caller; this command only appends to it, and only on success.
		/// </summary>
		private readonly List<DataComposition> openedContents;
		private readonly List<ArchetypeID> ArchetypeIDs;

		// Failure value
		public ProductsOpenedFailure FailMessage { get; private set; }

		// Success value
		public bool Success { get; private set; } 

		private ArchetypeID[] newItems;

		/// <summary>
		/// Starts true and is cleared by onOpen or onFail, including when onFail is reached through
		/// onDisconnect.
		/// </summary>
		private bool waiting = true;

		private ErrorInfo status = ErrorInfo.NONE;

		private bool disconnected = false;

		public OpenProductCommand(ArchetypeID archetypeID, List<DataComposition> openedContents ){
			this.openedContents = openedContents;
			ArchetypeIDs = new List<ArchetypeID>() {
				archetypeID
			};
			Success = false;
		}

		private void onOpen( ProductsOpened msg ){
			waiting = false;
			Success = true;
			// newItems is filled only here, and only the success branch of execute reads it.
			newItems = msg.Items.Select( x =>  x.ArchetypeID ).ToArray();
		}

		private void onFail( ProductsOpenedFailure msg ){
			FailMessage = msg;
			// status is reset to its default and given an exception carrying the error's display
			// text; Status() returns it to callers.
			status = default(ErrorInfo);
			status.Exception = new Exception( FailMessage.Error.DisplayText );
			waiting = false;
		}

		private void onDisconnect(){
			// The flag lets execute skip the failure dialog. The disconnect is turned into a
			// failure message with a localization key, so FailMessage is set on both failure
			// paths.
			disconnected = true;
			onFail( new ProductsOpenedFailure{
				Error = new solnerex.core.localization.LocalizableText( "solnerex.core.wardServer.disconnectAlert.UNKNOWN" )
			});
		}

		protected override IEnumerator execute() {
			CommandExecutor executor = solnerex.core.Finder.FindOrThrow<CommandExecutor>();

			SessionProvider sessionProvider = DataProvider.Get<SessionProvider>();
			// Registered before the request is written, and removed after the wait along with the
			// other two listeners.
			sessionProvider.AddListener<SessionProvider.Disconnected>( onDisconnect );

			var dialogPrefab = CommonDialogs.Find().MessagePrefab;

			sessionProvider.AddListener<ProductsOpened>( onOpen );
			sessionProvider.AddListener<ProductsOpenedFailure>( onFail );
			sessionProvider.Write(new OpenProductsByArchetypeID(ArchetypeIDs));

			while(waiting) {
				yield return null;
			}

			sessionProvider.RemoveListener<ProductsOpened>( onOpen );
			sessionProvider.RemoveListener<ProductsOpenedFailure>( onFail );
			sessionProvider.RemoveListener<SessionProvider.Disconnected>( onDisconnect );

			if (Success)
			{
				var archetypes = Archetypes.Find();

				//Need to manually combine NewItemData
				List<DataComposition> data = new List<DataComposition>();
				foreach (var id in newItems)
				{
					// Components are added to a clone rather than to the archetype's own
					// composition.
					var item = archetypes.All[id].Composition.Clone();
					item.Add(new RevealedComponent(false));
					item.Add(new NewItemData(id));
					data.Add(item);
				}

				// Shuffles by sorting on random keys. Example: three items get three random ints
				// and are appended in ascending key order.
				System.Random r = new System.Random();

				// Shuffle before adding, to prevent cheating! Simpler if done now while plain List is around.
				openedContents.AddRange(data.OrderBy(x => r.Next()));
			}
			else if (!disconnected)
			{
				// Built from localization keys; the yield below waits until the dialog command
				// finishes.
				var failDialogModel = MessageDialog.Create("commerce.openingPackFailed.title", "commerce.openingPackFailed.body", false, "common.dialog.ok");
				yield return executor.Execute(new ShowDialog(dialogPrefab, failDialogModel));
			}
		}

		public ErrorInfo Status() { return status; }

		bool IFailable.Completed { get { return base.Completed; } }
	}

}
