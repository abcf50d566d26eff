using System;
using System.Collections.Generic;
using UnityEngine;

namespace cardinal.src.prefabs
{
	/// <summary>
	/// What a kabbage prefab is for: the endpoints it flies between (unset matches any), the
	/// sequence tags it answers to under its restriction, and the flavors it must and must not have.
	/// </summary>
	[Serializable]
	public struct MetaKabbage
	{
		[SerializeField] private MatchCurves.EndPoint? start;

		[SerializeField] private MatchCurves.EndPoint? end;

		[SerializeField] private SequenceTags sequences;

		[SerializeField] private TagRestrictions sequenceRestriction;

		[SerializeField] private KabbageFlavorMask flavors;

		public MatchCurves.EndPoint? Start
		{
			get
			{
				return start;
			}
		}

		public MatchCurves.EndPoint? End
		{
			get
			{
				return end;
			}
		}

		/// <summary>
		/// Any: no tags, or at least one of them is given; Must: all of them are given; Not: none
		/// of them is given.
		/// </summary>
		public bool IsMatch(SequenceTags given)
		{
			var shared = sequences & given;
			switch (sequenceRestriction)
			{
				case TagRestrictions.Must:
					return shared == sequences;
				case TagRestrictions.Not:
					return shared == 0;
				default:
					return sequences == 0 || shared != 0;
			}
		}

		public bool IsMatch(IEnumerable<KabbageFlavors> given)
		{
			return flavors.IsMatch(given);
		}
	}
}
