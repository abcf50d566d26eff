/*
 * Login analytics message with action id 1, whose only extra field is the current locale under
 * "Locale".
 */
namespace hydra.analytics.messages
{
	class AnalyticsLogIn : IAnalyticsMessage
	{
		public override System.Collections.Generic.IDictionary<string, string> KeyValuePairs
		{
			get
			{
				var result = new System.Collections.Generic.Dictionary<string, string>();
				result.Add("Locale", TextLocalization.CurrentLocale.ToString());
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
				return 1;
			}
		}
	}
}
