/*
 * Start-matchmaking analytics message with action id 4, sending the constructor's mode string
 * under "Mode".
 */
using System.Collections.Generic;

namespace hydra.analytics.messages
{
	class AnalyticsStartMatchmaking : IAnalyticsMessage
	{
		public AnalyticsStartMatchmaking(string mode)
		{
			this.mode = mode;
		}

		public override IDictionary<string, string> KeyValuePairs
		{
			get
			{
				var temp = new Dictionary<string, string>();
				// A null mode is accepted here and formats as an empty string in the body.
				temp.Add("Mode", mode);
				return temp;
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
				return 4;
			}
		}

		private string mode;	
	}
}
