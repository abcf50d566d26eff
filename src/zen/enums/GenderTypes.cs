namespace zen.enums
{
	/// <summary>
	/// Used for things such as inworld sound
	/// </summary>
	public enum GenderTypes
	{
		/// <summary>
		/// Unknown is a real member, separate from the (Type)-1 convention used for unset values.
		/// </summary>
		Female,
		Male,
		Neuter,
		Unknown
	}
}
