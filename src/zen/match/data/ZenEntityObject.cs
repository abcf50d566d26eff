using solnerex.core.match;
using solnerex.core.match.data;
using UnityEngine;

namespace zen.match.data {
	/// <summary>
	/// A scene object standing for one entity of the running match; subclasses say which one.
	/// </summary>
	public abstract class ZenEntityObject : MonoBehaviour {
		protected Entities entities {
			get { return EntitiesProvider.Find().Entities; }
		}

		public EntityComponent Entity {
			get { return getEntity(); }
		}

		protected abstract EntityComponent getEntity();
	}
}
