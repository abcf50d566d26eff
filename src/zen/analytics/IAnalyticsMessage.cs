/*
 * Base for analytics messages. Each supplies a request URL and a query body for a given manager,
 * and EncodeTo64 Base64-encodes a string's UTF-8 bytes.
 */
using System;
using System.Text;

namespace zen.analytics
{
	internal abstract class IAnalyticsMessage
	{
		protected IAnalyticsMessage()
		{

		}

		public abstract string url( AnalyticsManager mgr );
		public abstract string body( AnalyticsManager mgr );

		protected string EncodeTo64( string toEncode )
		{
			byte[] toEncodeAsBytes = Encoding.UTF8.GetBytes( toEncode );
			string returnValue = Convert.ToBase64String( toEncodeAsBytes );
			return returnValue;
		}
	}
}
