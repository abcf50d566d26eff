/*
 * Match-found analytics message with action id 2, reporting under "Canceled" whether matchmaking
 * was canceled, as "True" or "False".
 */
namespace hydra.analytics.messages
{
	class AnalyticsMatchFound : IAnalyticsMessage
	{
		public AnalyticsMatchFound(bool canceled)
		{
			this.canceled = canceled;
		}

		public override System.Collections.Generic.IDictionary<string, string> KeyValuePairs
		{
			get
			{
				var result = new System.Collections.Generic.Dictionary<string, string>();
				result.Add("Canceled", canceled.ToString());
				return result; 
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
				return 2;
			}
		}

		private bool canceled;
	}
}
