namespace zen.src.prefabs
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;
	using global::zen.src.match;

	/// <summary>
	/// What a kabbage prefab is for: the endpoints it flies between (unset matches any), the
	/// sequence tags it answers to under its restriction, and the flavors it must and must not have.
	/// </summary>
	[Serializable]
	public struct ZenMetaKabbage
	{
		[SerializeField] private ZenEndPoints.EndPoint? start;

		[SerializeField] private ZenEndPoints.EndPoint? end;

		[SerializeField] private ZenSequenceTags sequences;

		[SerializeField] private ZenTagRestrictions sequenceRestriction;

		[SerializeField] private List<ZenKabbageFlavors> mustFlavors;

		[SerializeField] private List<ZenKabbageFlavors> notFlavors;

		public ZenEndPoints.EndPoint? Start { get { return start; } }

		public ZenEndPoints.EndPoint? End { get { return end; } }

		/// <summary>
		/// Any: no tags, or at least one of them is given; Must: all of them are given; Not: none
		/// of them is given.
		/// </summary>
		public bool IsMatch(ZenSequenceTags given)
		{
			var shared = sequences & given;
			switch (sequenceRestriction)
			{
				case ZenTagRestrictions.Must:
					return shared == sequences;
				case ZenTagRestrictions.Not:
					return shared == 0;
				default:
					return sequences == 0 || shared != 0;
			}
		}

		/// <summary>
		/// Any excluded flavor rejects; every required one must be given.
		/// </summary>
		public bool IsMatch(IEnumerable<ZenKabbageFlavors> given)
		{
			return (notFlavors == null || !given.Intersect(notFlavors).Any()) && (mustFlavors == null || !mustFlavors.Except(given).Any());
		}
	}
}
