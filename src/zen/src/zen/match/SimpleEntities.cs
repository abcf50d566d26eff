/*
 * Builds and indexes a match's entity tree from a serialized playmat. Each created entity gets
 * name, card image and trigger data, and is then passed to the configurator according to its
 * depth: playmat, player or other. Player entities are matched to the account order when
 * introduced, which fills Players and PlayersByAccountID. Piles are found among an entity's
 * children by localized name or entity name.
 */
using System;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.attributes;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.ids;
using solnerex.core.localization;
using solnerex.core.match;
using solnerex.core.match.data;
using solnerex.core.match.messages;
using cardinal.cards.data;
using System.Linq;
using zen.attributes;

namespace zen.src.zen.match {

public class SimpleEntities : Entities {
    public AccountID[] PlayerAccounts;
    public EntityComponent[] Players;

    public Dictionary<EntityID, EntityComponent> AllEntities = new Dictionary<EntityID, EntityComponent>();
    public Dictionary<AccountID, EntityComponent> PlayersByAccountID = new Dictionary<AccountID, EntityComponent>();

    private ISimpleEntityConfigurator configurator;

    /// <summary>
    /// The configurator and Players are set before initialize, so createEntity and introduce can
    /// use them while it runs.
    /// </summary>
    public SimpleEntities(AccountID[] playerAccounts, SerializedEntity playmat, ISimpleEntityConfigurator configurator) {
        this.configurator = configurator;
        this.PlayerAccounts = playerAccounts;
        this.Players = new EntityComponent[playerAccounts.Length];
        this.initialize(playmat);
    }

    protected override void add(EntityComponent entity) {
        this.AllEntities[entity.EntityID] = entity;
    }

    private bool isEntityNamed(EntityComponent entity, string name) {
        // Matches either the value of the localized Name attribute or the raw entity name.
        return (string) ((AttributeDataComponent) entity).GetAttribute<LocalizableText>(LotusAttributes.Name).Value == name || entity.EntityName == name;
    }

    protected override EntityComponent createEntity(EntityID id, AccountID owningPlayerID, EntityComponent parent) {
		var entity = new EntityComponent(id, owningPlayerID, new MutableAttributes());
		

		//ReadOnly
		ReadOnlyAttributes roAttributes = entity;
        new DataComposition(entity, new NameData(roAttributes.GetAttribute(LotusAttributes.Name)), new CardImageData(roAttributes.GetAttribute(LotusAttributes.CardImage)), new TriggeredComponent());
        // The root is the playmat, and a direct playmat child with an owner is a player. A
        // player's index is its account's position, so with accounts [A, B] a child owned by B
        // gets index 1. Everything else is a plain entity.
        if (parent == null) {
            this.configurator.ConfigurePlaymat(entity);
        } else if (parent.Parent == null && owningPlayerID != null) {
            this.configurator.ConfigurePlayer(entity, CollectionUtil.FirstIndexOf<AccountID>(PlayerAccounts, a => a == owningPlayerID));
        } else {
            this.configurator.ConfigureEntity(entity);
        }
        this.AllEntities[entity.EntityID] = entity;
        return entity;
    }

    protected override void introduce(EntityComponent entity, IHasAttributes attributes) {
        // Only direct children of the playmat can be players; slots for accounts that are never
        // introduced stay null.
        if (entity.Parent == this.Playmat) {
            for (int index = 0; index < this.PlayerAccounts.Length; ++index) {
                if (entity.OwningPlayerID == this.PlayerAccounts[index]) {
                    this.Players[index] = entity;
                    this.PlayersByAccountID[this.PlayerAccounts[index]] = entity;
                }
            }
        }
    }

    public override EntityComponent GetPlayerByIndex(int playerIndex) {
        return this.Players[playerIndex];
    }

    public int GetPlayerIndexForAccountID(AccountID id) {
        // Returns -1 when the account is not a player.
        return Array.IndexOf<AccountID>(this.PlayerAccounts, id);
    }

    public override EntityComponent GetPlayerPile(int playerIndex, string pile) {
        // High out-of-range indexes yield null rather than throwing.
        if (playerIndex >= this.Players.Length)
            return null;
        return this.GetPileForPlayer(this.Players[playerIndex], pile);
    }

    public EntityComponent GetPileForPlayer(EntityComponent player, string pile) {
        // Throws if the player has no child with that name, unlike GetPlayerPile, which returns
        // null for a bad index.
        return player.Children.First<EntityComponent>(c => this.isEntityNamed(c, pile));
    }

    public override EntityComponent GetPlaymatPile(string pile) {
        // A missing playmat pile raises KeyNotFoundException naming the pile.
        EntityComponent entityComponent = this.Playmat.Children.FirstOrDefault<EntityComponent>(c => this.isEntityNamed(c, pile));
        if (entityComponent == null) throw new System.Collections.Generic.KeyNotFoundException("Couldn't find a playmat pile named " + pile);
        return entityComponent;
    }
}
}
