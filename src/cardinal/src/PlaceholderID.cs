using System;
using core.data.JSON;

namespace cardinal.src
{
	/// <summary>
	/// Typed ID for a placeholder choice (a draft's colour pick or a scenario modifier), serialized
	/// like a string.
	/// </summary>
	[Serializable, SerializedLike(typeof(string))]
	public class PlaceholderID : solnerex.core.ids.TypedID<PlaceholderID>
	{
		public PlaceholderID(string id) : base(id) { }
		public PlaceholderID(Guid id) : base(id) { }
	}
}
