/*
 * Waits for match data to initialize, then tells listeners through hasRule whether the playmat's
 * rule list contains every rule flag set in rulesMask.
 */
using JsonFx;
using System.Collections;
using UnityEngine;
using zen.attributes;
using zen.enums;
using UnityEngine.Events;
using solnerex.core.util;

namespace zen.match.UI
{
	public class GameRuleStatusEvents : MonoBehaviour
	{

		[SerializeField, EnumFlags]
		Rules rulesMask = 0;

		[SerializeField]
		HasRule hasRule = new HasRule ();

		[System.Serializable]
		public class HasRule : UnityEvent<bool>
		{
		}

		IEnumerator Start ()
		{
			ZenMatchData data = ZenMatchData.Find ();
			while (!data.Initialized)
			{
				yield return null;
			}

			Rules[] rulesParameter = data.Entities.Playmat.GetAttribute<Rules[]> (ZenAttributes.RuleList).Value;
			bool hasRuleBool = rulesMask == 0;

			if (rulesParameter != null)
			{
				Rules allRules = 0;
				foreach(var rule in rulesParameter)
				{
					allRules |= rule;
				}

				// True only if every mask bit is present: mask A|B with rules [A] gives false, and
				// an empty mask gives true.
				hasRuleBool = (rulesMask & allRules) == rulesMask;
			}
			hasRule.Invoke (hasRuleBool);
		}
	}
}
