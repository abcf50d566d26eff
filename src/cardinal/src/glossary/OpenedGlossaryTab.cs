/*
 * Immutable data component carrying the index of the glossary tab to open; it adds nothing to the
 * base version.
 */
using solnerex.core.data;
using solnerex.core.data.composition;

namespace cardinal.src.glossary
{
	internal class OpenedGlossaryTab : VersionedDataComponent
	{
		private int selectedTab;
		
		public OpenedGlossaryTab(int tab)
		{
			selectedTab = tab;
		}
		
		public int SelectedTab { get { return selectedTab; } }
		
		public override ulong Version
		{
			get
			{
				return base.Version;
			}
		}
	}
}
