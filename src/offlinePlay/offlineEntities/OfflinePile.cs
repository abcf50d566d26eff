/*
 * An offline entity created with the play-area rules entity type that stores the given name as
 * localizable text.
 */
using solnerex.core.match;
using offlinePlay.offlineActions;
using solnerex.core.localization;
using zen.attributes;
using zen.enums;

namespace offlinePlay.offlineEntities
{
	public class OfflinePile : OfflineEntity
	{
		public OfflinePile(string name) : base("com.sylevia.zen.rules.entities.ZenPlayArea") {
			Has (ZenAttributes.Name, new LocalizableText (name));
		}
	}
}
