/*
 * Gathers the registration form's analytics fields into one dictionary, which is serialized under
 * "form". The same entries are reported as AppsFlyer values in place of the base class's scan of
 * public fields.
 */
using System.Collections.Generic;
using cardinal.src.account.creation;
using solnerex.core.data.composition;

namespace cardinal.src.analytics
{
	/// <summary>
	/// The registration form's fields as each reports itself for analytics (IFormAnalytics), by name.
	/// </summary>
	public class RegistrationFormData : BaseAnalyticsEventData
	{
		[JsonFx.Json.JsonName("form")]
		public Dictionary<string, object> Form = new Dictionary<string, object>();

		public RegistrationFormData(DataComposition formData)
		{
			foreach (DataComponent component in formData)
			{
				// Components that are not IFormAnalytics are skipped; if two fields share a name,
				// the later one's value is kept.
				IFormAnalytics field = component as IFormAnalytics;
				if (field != null)
				{
					Form[field.Name] = field.Value;
				}
			}
		}

		public override void GetAppsFlyerData(Dictionary<string, string> data)
		{
			foreach (KeyValuePair<string, object> field in Form)
			{
				if (field.Value != null)
				{
					data[field.Key] = field.Value.ToString();
				}
			}
		}
	}
}
