/*
 * Keeps a list of flavor strings with no repeats, plus a FlavorHash that combines them, as a data
 * component. Each new flavor is XORed into the hash, so the hash does not depend on the order
 * flavors were added. Reset zeroes both the list and the hash.
 */
using System.Collections.Generic;
using solnerex.core.data.composition;
using solnerex.core.prefabs.implementations.byflavor;
using UnityEngine;
using cardinal.renderer.configData;
using solnerex.core.rendererManagement.configData;

namespace src.match.renderManagement.flavoredRenderProvider
{

	public class FlavorConfig : DataComponent
	{
		private List<string> flavors = new List<string>();

		public IEnumerable<string> Flavors
		{
			get
			{
				return this.flavors;
			}
		}

		public long FlavorHash {get; private set;}

		public void AddFlavor(string flavor)
		{
			// Skipping a repeat matters: adding "a", "b", "a" again would XOR hash(a) back out and
			// leave only hash(b).
			if (!this.flavors.Contains(flavor))
			{
				this.flavors.Add(flavor);
				this.FlavorHash ^= flavor.GetHashCode();
			}
		}

		public void AddFlavors(IEnumerable<string> flavors)
		{
			foreach (string flavor in flavors)
			{
				this.AddFlavor(flavor);
			}
		}

		public void AddFlavors(string[] flavors)
		{
			foreach (string flavor in flavors)
			{
				this.AddFlavor(flavor);
			}
		}

		public void Reset()
		{
			this.flavors.Clear();
			this.FlavorHash = 0;
		}

		public override string ToString()
		{
			return "[" + string.Join(", ", this.flavors.ToArray()) + "]";
		}

		public override DataComponent Clone()
		{
			FlavorConfig clone = new FlavorConfig();
			// The clone gets its own list, so adding flavors to it does not change this instance.
			clone.flavors = new List<string>(this.flavors);
			clone.FlavorHash = this.FlavorHash;
			return clone;
		}
	}

}
