/*
 * Tracks a quest's breadcrumb tags as the union of an attribute's array and tags added on the
 * client.
 */
using System;
using System.Collections.Generic;
using solnerex.core.attributes;
using solnerex.core.data.composition;

namespace cardinal.src.dailyGoals.data {
	public class QuestBreadcrumbs : DataComponent, IVersionedModel {
		private readonly IAttribute<string[]> attribute;
		/// <summary>
		/// Breadcrumbs the client tagged the quest with, beside the attribute's own.
		/// </summary>
		private readonly List<string> added = new List<string>();

		public QuestBreadcrumbs(IAttribute<string[]> attribute) {
			this.attribute = attribute;
		}

		public bool Contains(string breadcrumb) {
			// A null attribute array counts as holding no tags.
			return (attribute.Value != null ? Array.IndexOf(attribute.Value, breadcrumb) >= 0 : false) || added.Contains(breadcrumb);
		}

		public ulong Version {
			// Each added tag raises the count, so the version moves even when the attribute does
			// not: attribute version 4 with two added tags gives 6.
			get { return attribute.Version + (ulong)added.Count; }
		}

		public void Add(string breadcrumb) {
			added.Add(breadcrumb);
		}
	}
}
