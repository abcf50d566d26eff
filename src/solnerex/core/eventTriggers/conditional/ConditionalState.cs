using core.data.JSON;
using JsonFx.Json;

namespace solnerex.core.eventTriggers.conditional
{
	/// <summary>
	/// This is the base class for a two states conditional.
	/// <para>This class is base class for AndConditionalEvent, OrConditionalEvent and NotConditionalEvent.
	/// <para>JSON representation is an object that has a name:<name> and other fields needed by its subclasses.
	/// </summary>
	[TypeHinting("name")]
	public abstract class ConditionalState
	{
		#region Constructors
		
		/// <summary>
		/// Ensure derived classes hide the default constructor
		/// </summary>
		protected ConditionalState(){}
		#endregion
		
		#region Abstract methods

		/// <summary>
		/// Determines whether this instance's conditions are satisfied.
		/// </summary>
		/// <returns>
		/// <c>true</c> if this instance is satisfied; otherwise, <c>false</c>.
		/// </returns>
		public abstract bool Satisfied();
		
		#endregion
	}
}
