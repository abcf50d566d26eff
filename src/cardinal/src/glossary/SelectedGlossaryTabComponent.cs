/*
 * Holds the selected glossary tab and adds to the base version a counter that goes up on every
 * assignment. Subscribers therefore see a change even when the same tab is assigned again.
 */
using solnerex.core.data;
using solnerex.core.data.composition;

namespace cardinal.src.glossary
{
	internal class SelectedGlossaryTabComponent : VersionedDataComponent
	{
		private ulong selectionVersion;
		private GlossaryTabData selectedTab;
		
		public GlossaryTabData SelectedTab
		{
			get { return selectedTab; }
			set
			{
				selectedTab = value;
				++selectionVersion;
			}
		}
		
		public override ulong Version
		{
			get
			{
				return base.Version + selectionVersion;
			}
		}
	}
}
