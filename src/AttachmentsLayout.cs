/*
 * Lays out attachments, meaning child entities of card entities, on each render update.
 * updateCards collects every card in the match that has children, then sets each child's
 * visibility configuration to the parent card's transform, hidden and in detailed mode. When the
 * parent card has no configuration, its children get the identity transform instead and a warning
 * is logged. Nothing runs until the match data reports that it is initialized.
 */
using System.Collections.Generic;
using UnityEngine;

using solnerex.core;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.localization;
using solnerex.core.match;
using solnerex.core.rendererManagement;

using hydra.match;

public class AttachmentsLayout : RenderRequester
{
	protected override void start()
	{
		base.start();
		// Created in start and reused on every update, so it must exist before updateCards first
		// runs.
		entitiesWithAttachments = new HashSet<EntityComponent>();
		
		DataProvider.Get(out match);
	}
	
	protected override void updateCards(IDictionary<DataComposition, solnerex.core.rendererManagement.configData.VisibilityConfiguration> cards)
	{
		if (match.Initialized)
		{
			// The set is rebuilt from scratch each update, and the HashSet keeps any entity from
			// being handled twice.
			entitiesWithAttachments.Clear();
			foreach (KeyValuePair<EntityID, EntityComponent> e in match.Entities.All)
			{
				EntityComponent entity = e.Value;
				// IsCard comes from EntityUtil and also accepts an entity whose parent is a play
				// area or a card, so an entity that is itself attached can qualify if it has
				// children.
				if (entity.Children.Count > 0 && entity.IsCard())
				{
					entitiesWithAttachments.Add(entity);
				}
			}
			
			foreach(EntityComponent card in entitiesWithAttachments)
			{
				solnerex.core.rendererManagement.configData.VisibilityConfiguration cardConfig = null;
				// A card that has a configuration in this render pass shares its transform with
				// all of its attachments.
				if (cards.TryGetValue(card.Composition, out cardConfig))
				{
					for(int i = 0; i < card.Children.Count; i++)
					{
						EntityComponent attachment = card.Children[i];
						var attachmentConfig = getConfig(cards, attachment);
						// The attachment is hidden but placed on the card's transform.
						attachmentConfig.Transform = cardConfig.Transform;
						attachmentConfig.Show = false;
						attachmentConfig.GetOne<cardinal.renderer.configData.ModeData>().Mode = cardinal.renderer.configData.ModeData.DisplayMode.Detailed;
					}
				}
				else
				{
					// Only the card's NameData name goes in the warning, so the card must carry
					// NameData.
					Debug.LogWarning(string.Format("Card entity with attachments {0} is not reporting a location.", card.GetOne<solnerex.core.data.NameData>().Name));
					for (int i = 0; i < card.Children.Count; i++)
					{
						EntityComponent attachment = card.Children[i];
						var attachmentConfig = getConfig(cards, attachment);
						attachmentConfig.Transform = GlobalTransform.IdentityTransform;
						attachmentConfig.Show = false;
						attachmentConfig.GetOne<cardinal.renderer.configData.ModeData>().Mode = cardinal.renderer.configData.ModeData.DisplayMode.Detailed;
						// In this branch the attachment's configuration is written back into the
						// dictionary under the attachment's own composition.
						cards[attachment.Composition] = attachmentConfig;
					}
				}
			}
		}		
	}

	public override int Layer
	{
		// Reports the PlayAreaAttachments card layer as an int.
		get { return (int) layer;}
	}

	private HydraMatchData match;
	private HashSet<EntityComponent> entitiesWithAttachments;
	private readonly MatchCardLayer layer = MatchCardLayer.PlayAreaAttachments;
}
