/*
 * Inherits everything from EntityListTargetInformation and adds nothing, so the type itself is
 * what distinguishes trade petals targets from other entity lists.
 */
using System;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using offlinePlay.offlineEntities;
using offlinePlay.offlinePlay.offlineActions;
using zen.attributes;
using zen.enums;
using ZoneType = zen.enums.ZoneType;
using Serialization = zen.deserialization.Serialization;
using Object = cardinal.recordTypes.Object;


namespace zen.src.match.offlinePlay.selections
{
	public class TradePetalsTargetInformation : EntityListTargetInformation
	{
		public TradePetalsTargetInformation ()
		{
		}
	}
}
