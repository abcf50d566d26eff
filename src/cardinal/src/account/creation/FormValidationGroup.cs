/*
 * Names a set of validated form fields. When the group is attached to a composition, each member
 * that is a DataComponent is added to that composition too, unless it is already there. Members
 * that are not DataComponents are only listed.
 */
using System.Collections.ObjectModel;
using solnerex.core.data.composition;

namespace cardinal.src.account.creation
{
	public class FormValidationGroup : DataComponent
	{
		public readonly string groupName;
		public ReadOnlyCollection<IValidatedData> validatedComponents;

		public FormValidationGroup(string groupName, params IValidatedData[] validatedComponents)
		{
			this.groupName = groupName;
			// ReadOnlyCollection wraps the passed array rather than copying it.
			this.validatedComponents = new ReadOnlyCollection<IValidatedData>(validatedComponents);
		}
		
		protected override void attaching(DataComposition composition)
		{
			foreach (IValidatedData component in validatedComponents)
			{
				DataComponent dataComponent = component as DataComponent;
				if (dataComponent != null && dataComponent.Composition != composition)
				{
					composition.Add(dataComponent);
				}
			}
		}
	}
}
