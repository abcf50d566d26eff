/*
 * List item data carrying an adventure mode. When the prefab instance is configured, the mode is
 * handed to the instance's ArenaModeRenderer.
 */
using cardinal.adventure;
using cardinal.src.data;

namespace cardinal.src.landing
{
	public class ArenaPrefabDataComponent : PrefabDataComponent<SelectableListItem>
	{
		public readonly AdventureModes AdventureMode;

		public ArenaPrefabDataComponent(SelectableListItem prefab, AdventureModes adventureMode) : base(prefab)
		{
			AdventureMode = adventureMode;
		}

		protected override void configureInstance()
		{
			Instance.GetComponent<ArenaModeRenderer>().Mode = AdventureMode;
		}
	}
}
