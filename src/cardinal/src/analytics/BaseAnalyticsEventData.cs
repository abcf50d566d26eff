using System.Collections.Generic;
using System.Reflection;

namespace cardinal.src.analytics
{
	/// <summary>
	/// The data of an analytics event: its public fields are the event's JSON body, and the same
	/// fields, by their JSON names, are the AppsFlyer event values (null fields are left out).
	/// </summary>
	public class BaseAnalyticsEventData
	{
		public virtual void GetAppsFlyerData(Dictionary<string, string> data)
		{
			foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				object value = field.GetValue(this);
				if (value == null)
				{
					continue;
				}
				JsonFx.Json.JsonNameAttribute name = field.GetCustomAttribute<JsonFx.Json.JsonNameAttribute>();
				data[name != null ? name.Name : field.Name] = value.ToString();
			}
		}
	}
}
