/*
 * Creates petal and guardian card entities. Each method sets its counts, card image, name key and
 * card type, then attaches a per-card ability owned by the given player. AllArchetypes fills Petal
 * and Guardian as it is enumerated; before that, both are null when passed to CreateEntity.
 */
using System.Collections.Generic;
using solnerex.core.localization;
using offlinePlay.offlineEntities;
using zen.attributes;
using zen.enums;
using zen.src.match.offlinePlay.abilities;
using zen.src.match.offlinePlay.archetypes;

namespace zen.src.match.offlinePlay.zen
{
	public class LotusOfflineArchetypes:OfflineArchetypes
	{
		public OfflineArchetype Petal {get; private set;}
		public OfflineArchetype Guardian {get; private set;}


		public OfflineEntity CreatePetal(int numPetals, int numGuardians, OfflineEntity parent, OfflinePlayerEntity player = null, int positionInParent = -1)
		{
			var entity = CreateEntity(Petal, parent, player, positionInParent);
			entity.Has(LotusAttributes.NumberOfPetals, numPetals);
			entity.Has(LotusAttributes.NumberOfGuardians, numGuardians);
			// Image and name share one key, so 5 petals with 2 guardians give petal_5_2.
			entity.Has(LotusAttributes.CardImage, "petal_" + numPetals + "_" + numGuardians);
			entity.Has(LotusAttributes.CardType, CardTypes.Petal);
			entity.Has(LotusAttributes.Name, new LocalizableText("petal_" + numPetals + "_" + numGuardians));
			
			// Each card gets its own ability instance, and player is null when the caller omits
			// it.
			new PlayPetalsAbility("play_petal_ability", player).MoveTo(entity);

			return entity;
		}

		public OfflineEntity CreateGuardian(int slotPosition, int numGuardians, OfflineEntity parent, OfflinePlayerEntity player = null)
		{
			var entity = CreateEntity(Guardian, parent, player);
			entity.Has(LotusAttributes.NumberOfGuardians, numGuardians);
			entity.Has(LotusAttributes.SlotPosition, slotPosition);
			entity.Has(LotusAttributes.CardImage, "guardian_" + numGuardians);
			entity.Has(LotusAttributes.Name, new LocalizableText("guardian_" + numGuardians));
			entity.Has(LotusAttributes.CardType, CardTypes.Guardian);

			new MoveGuardianAbility("move_guardian_ability", player).MoveTo(entity);

			return entity;
		}

		protected override IEnumerable<OfflineArchetype> AllArchetypes()
		{
			// Because the assignment sits inside the yield, each property is set only when the
			// enumerator reaches it.
			yield return (Petal = new PetalArchetype());
			yield return (Guardian = new GuardianArchetype());
		}
	}
}
