/*
 * Text data bound to the hanger display text attribute, exposing its parsed text as Description.
 */
using System;
using hydra.attributes;

namespace cardinal.src.data
{
	public class HangerDisplayText : DynamicTextData
	{
		public HangerDisplayText(solnerex.core.data.composition.AttributeDataComponent attributeHolder) : base(attributeHolder, HydraAttributes.HydraHangerDisplayText){ }

		public String Description { get { return parsedText; } }
	}
}
