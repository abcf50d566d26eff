/*
 * An empty subclass of EntityListTargetInformation; code can tell special power targets apart only
 * by this type, since it adds no state or behavior.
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
	public class SpecialPowerTargetInformation : EntityListTargetInformation
	{
		public SpecialPowerTargetInformation ()
		{
		}
	}
}
