/*
 * Fixed-content hanger model for one supertype: Unique gets a localized title and description, and
 * any other value shows its enum name with an empty description.
 */
using solnerex.core.data;
using solnerex.core.data.composition;
using hydra.enums;

namespace cardinal.match.moz
{
	public class SuperTypeHangerModel : IMozHangerModel, IVersionedModel
	{
		public readonly Supertypes Type;

		public string Title { get; private set; }

		public string Description { get; private set; }

		public int InstanceCount
		{
			get
			{
				return 1;
			}
		}

		public SuperTypeHangerModel(Supertypes type)
		{
			Type = type;
			switch (type)
			{
			case Supertypes.Unique:
				Title = L.LT("enum.hydra.enums.Keywords.Unique");
				Description = L.LT("enum.hydra.enums.Keywords.Unique.Description");
				break;
			default:
				Title = type.ToString();
				Description = string.Empty;
				break;
			}
		}

		/// <summary>
		/// The version stays at 1 because title and description are set once in the constructor and
		/// have private setters.
		/// </summary>
		ulong IVersionedModel.Version
		{
			get
			{
				return 1uL;
			}
		}
	}
}
