namespace cardinal.src.ui {

	using UnityEngine;

	/// <summary>
	/// Marks an int field that holds a span of time in milliseconds.
	/// </summary>
	public class TimeSpanAttribute : PropertyAttribute {
	}
}
