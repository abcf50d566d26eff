/*
 * Hanger model for a card referenced by archetype; the title and description are copied once from
 * the archetype's name and hanger text data when it is constructed.
 */
using solnerex.core.archetypes;
using solnerex.core.data;

namespace cardinal.src.match.moz
{
    public class ReferencedCardHangerModel : IMozHangerModel
    {
        private readonly ArchetypeComponent arch;

        public ReferencedCardHangerModel(ArchetypeComponent arch)
        {
            this.arch = arch;

            var hangerText = arch.GetOne<cardinal.src.data.HangerDisplayText>();
            var name = arch.GetOne<NameData>();

            Description = hangerText.Description;
            Title = name.Value.DisplayText;
        }

		public string Title { get; private set; }
		public string Description { get; private set; }

		public int InstanceCount
		{
			get { return 1; }
		}

        public ArchetypeID ArchID
        {
            get { return arch.ArchetypeID; }
        }

        /// <summary>
        /// Stays at 1 because the copied strings never change after construction.
        /// </summary>
        ulong IVersionedModel.Version
        {
            get { return 1; }
        }
    }
}
