/*
 * Logout analytics message with action id 3, with no fields beyond those the base class adds.
 */
namespace hydra.analytics.messages
{
	class AnalyticsLogOut : IAnalyticsMessage
	{
		public override System.Collections.Generic.IDictionary<string, string> KeyValuePairs
		{
			get
			{
				return new System.Collections.Generic.Dictionary<string, string>();
			}
		}
		
		public override bool IsError
		{
			get
			{
				return false;
			}
		}
		
		public override int ActionId
		{
			get
			{
				return 3;
			}
		}
	}
}
