/*
 * Exposes the playmat's rule list from attributes, by index. Version follows only the rule list
 * attribute.
 */
using System;

using solnerex.core.data.composition;
using solnerex.core.attributes;

using zen.attributes;
using zen.enums;

namespace zen.match
{
	public class ZenPlaymatData: DataComponent, IVersionedModel
	{
		readonly ReadOnlyAttribute<Rules[]> rulesAttr;

		public ZenPlaymatData(ReadOnlyAttributes rules)
		{
			// A null attribute source is refused at construction.
			if(rules == null){throw new ArgumentNullException();}
			rulesAttr = rules.GetAttribute<Rules[]>(ZenAttributes.RuleList);
		}

		public Rules? GetRule(int index)
		{
		    // Callers must pass a non-negative index; only the upper bound is checked. For
		    // example, with three rules, index 3 returns null rather than throwing.
		    if ((rulesAttr != null) && (rulesAttr.Value != null) && (index < rulesAttr.Value.Length))
		    {
		        return rulesAttr.Value[index];
		    }
		    return null;
		}
		

		protected override void attaching(DataComposition composition)
		{
			base.attaching(composition);
		}

		public ulong Version 
		{
			get
			{
				return rulesAttr.Version;
			}
		}
	}
	
}
