/*
 * Shows the name from a NameLookup model on a FreeType text area, a UI Text, or both, depending on
 * which components are on this object. Awake blanks them, and dirtyUpdate copies a non-null name
 * into each.
 */
using UnityEngine.UI;

using solnerex.core.data.composition;

namespace solnerex.core.render.data
{
	sealed class NameText : VersionedSubscriber<NameLookup>
	{
		FreeTypePluginTextArea NameFTA;
		
		Text NameLabel;

		void Awake()
		{
			NameFTA = GetComponent<FreeTypePluginTextArea>();
			if( NameFTA != null )
			{
				NameFTA.Text = string.Empty;
			}
			NameLabel = GetComponent<Text>();
			if( NameLabel != null )
			{
				NameLabel.text = string.Empty;
			}
		}
		
		protected override void dirtyUpdate()
		{
			var name = model.Name;
			if( name != null )
			{
				if( NameFTA != null )
				{
					NameFTA.Text = name;
				}
				if( NameLabel != null )
				{
					NameLabel.text = name;
				}
			}
		}
	}
}
