using System.Collections;
using solnerex.core.account;
using solnerex.core.match;
using solnerex.core.rendererManagement;
using UnityEngine;

namespace cardinal.src.match.interaction
{
	/// <summary>
	/// Base of the render requesters that show what one player is reported to interact with
	/// (OpponentInteractionModel). Once the match data is initialized it hands that data to
	/// initializeWithData; then, each time the player's last interacted entity or flavor changes,
	/// it reports the entity as the selection source and as the newly interacted entity. An entity
	/// no longer in the match is reported as null.
	/// </summary>
	public abstract class OpponentInteractionRequester : RenderRequester
	{
		public enum Player
		{
			Player1,
			Player2
		}

		[SerializeField]
		protected Player player = Player.Player2;

		protected AccountID playerID;
		protected OpponentInteractionModel interactionModel;

		private HydraMatchData matchData;
		private ulong seenVersion;
		private EntityID lastInteracted;
		private string lastFlavor;

		protected override void start()
		{
			StartCoroutine(waitForMatchData());
		}

		private IEnumerator waitForMatchData()
		{
			var data = HydraMatchData.Find();
			while (!data.Initialized)
			{
				yield return null;
			}
			matchData = data;
			playerID = player == Player.Player1 ? data.Player1AccountID : data.Player2AccountID;
			interactionModel = data.InteractionModel;
			initializeWithData(data);
		}

		private void Update()
		{
			if (interactionModel == null || seenVersion == interactionModel.Version)
			{
				return;
			}
			seenVersion = interactionModel.Version;
			var interaction = interactionModel[playerID];
			if (interaction.LastInteracted == lastInteracted && interaction.Flavor == lastFlavor)
			{
				return;
			}
			lastInteracted = interaction.LastInteracted;
			lastFlavor = interaction.Flavor;

			EntityComponent entity = null;
			if (lastInteracted != null)
			{
				matchData.Entities.All.TryGetValue(lastInteracted, out entity);
			}
			selectionSourceSet(entity);
			newInteractedSet(entity, lastFlavor);
		}

		protected virtual void initializeWithData(HydraMatchData matchData) {}

		protected virtual void selectionSourceSet(EntityComponent newSource) {}

		protected abstract void newInteractedSet(EntityComponent newInteracted, string newFlavor);
	}
}
