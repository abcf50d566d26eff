/*
 * Shapes for deserializing the queue tips JSON: a root object holding a "queueTips" array whose
 * entries map onto QueueTip fields through the JsonName keys.
 */
using JsonFx.Json;
using hydra.enums;
using cardinal.src.versus.UI;

namespace cardinal.src.ui.queuetips
{
	public class QueueTipContainer
	{
		[JsonName("queueTips")]
		public QueueTipJSONData[] QueueTips;
	}
	
	public class QueueTipJSONData
	{
		[JsonName("tipText")]
		public string TipText;
		
		[JsonName("modes")]
		public TipRotator.QueueTipType[] Modes;
		
		[JsonName("weight")]
		public float Weight;
		
		[JsonName("levelThreshold")]
		public int LevelThreshold;
		
		[JsonName("weightChange")]
		public float WeightChange;

		[JsonName("racesTipIsVisibleTo")]
		public Races[] RacesTipIsVisibleTo;
	}
}
