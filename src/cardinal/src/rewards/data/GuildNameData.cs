/*
 * A versioned data component wrapping a string attribute. Value reads the attribute on each
 * access. Clone builds a new component that shares the same attribute object.
 */
namespace cardinal.src.rewards.data {
	using solnerex.core.attributes;
	using solnerex.core.data.composition;

	public class GuildNameData : VersionedDataComponent {
		public readonly IAttribute<string> attr;

		public GuildNameData(IAttribute<string> attribute) {
			attr = attribute;
		}

		public override DataComponent Clone() {
			return new GuildNameData(attr);
		}

		public string Value {
			get {
				return attr.Value;
			}
		}

	}
}
