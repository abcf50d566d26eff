using solnerex.core.data.composition;
using solnerex.core.subscriptions;

namespace cardinal.src.cardsScreen.data {
	/// <summary>
	/// Versioned on/off flag whose version starts at 1 and increases only when the value actually
	/// changes, so repeated assignments trigger no refresh.
	/// </summary>
	public class SoulMode: DataComponent, IVersionedModel {		
		private bool isOn = false;
		private ulong version = 1;
		public bool IsOn {
			get { return this.isOn; }
			set {
				if (this.isOn != value) {
					this.isOn = value;
					this.version += 1;
				}
			}
		}

		public ulong Version {
			get {
				return this.version;
			}
		}
	}
}
