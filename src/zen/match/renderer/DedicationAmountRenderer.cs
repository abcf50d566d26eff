/*
 * Shows in a UI Text the score of the first child's dedication data each time the watched entity's
 * version changes.
 */
using UnityEngine;
using UnityEngine.UI;

using solnerex.core.match;
using solnerex.core.match.messages;

using zen.data;
using solnerex.core.match.commands;
using solnerex.core.util;

namespace zen.match.renderer
{
	[RequireComponent(typeof(Text))]
	public class DedicationAmountRenderer : VersionedSubscriber<EntityComponent>
	{
		Text text = null;

		void Awake()
		{
			text = GetComponent<Text>();
		}
		
		protected override void dirtyUpdate()
		{
			// With no children, the text keeps whatever it showed before.
			if (model.Children.Count > 0)
			{
				text.text = model.Children[0].GetOne<DedicationData>().Score.ToString();
			}
		}
	}
}
