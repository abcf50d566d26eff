/*
 * Builds a data composition holding the glossary tab list and a selected-tab component, hands it
 * to the serialized tab provider, and fills the tab list from the glossary JSON found at dataPath.
 * The selection then follows the OpenedGlossaryTab model: its SelectedTab index picks an entry
 * from tabs.
 */
using UnityEngine;
using cardinal.data;
using cardinal.src.ui;
using solnerex.core.data;
using solnerex.core.data.composition;

namespace cardinal.src.glossary
{
	internal class GlossaryTabInitializer : Subscriber<OpenedGlossaryTab>
	{
		[SerializeField]
		private SubscriptionProvider tabProvider;
		
		private VersionedList<GlossaryTabData> tabs = new VersionedList<GlossaryTabData>();
		
		private SimpleListComponent<GlossaryTabData> tabListComponent;
		private SelectedGlossaryTabComponent selectionComponent;
		
		[SerializeField]
		private string dataPath = "Glossary/GlossaryData";
		
		private void Awake()
		{
			if (tabListComponent == null)
			{
				DataComposition composition = new DataComposition();
				tabListComponent = new SimpleListComponent<GlossaryTabData>(tabs);
				composition.Add(tabListComponent);
				
				selectionComponent = new SelectedGlossaryTabComponent();
				composition.Add(selectionComponent);
				
				tabProvider.Data = composition;
			}
			
			getTabs();
		}
		
		protected override void modelChanged()
		{
			selectionComponent.SelectedTab = tabs[model.SelectedTab];
		}
		
		private void getTabs()
		{
			tabs.Clear();
			
			var tabData = GlossaryJSONParser.ReadGlossary(dataPath);
			tabs.AddRange(tabData);
			
			// The first tab is picked only when no OpenedGlossaryTab model is set yet; once one
			// exists, modelChanged chooses the selection from its index.
			if (model == null)
			{
				selectionComponent.SelectedTab = tabs[0];
			}
		}
	}
}
