/*
 * Wraps the account's selected-avatar attribute as a versioned data component, binding the
 * attribute once at construction and reading its current value on every access.
 */
using cardinal.src.account;
using solnerex.core.account;
using solnerex.core.archetypes;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using hydra.attributes;

namespace cardinal.src.account {
	class AccountAvatarData : VersionedDataComponent {
		public ArchetypeID SelectedAvatarId { get { return selectedAvatarId.Value; } }

		private readonly ReadOnlyAttribute<ArchetypeID> selectedAvatarId;

		public AccountAvatarData(ReadOnlyAttributes attributes) {
			selectedAvatarId = attributes.GetAttribute<ArchetypeID>(HydraAttributes.SelectedAvatar);
		}
		
		/// <summary>
		/// Adding the attribute's version to the base version makes a change to the selected avatar
		/// change this component's version as well.
		/// </summary>
		public override ulong Version
		{
			get { return base.Version + selectedAvatarId.Version; }
		}
	}
}
