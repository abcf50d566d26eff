using UnityEngine;
using hydra.enums;

/// <summary>
/// Sets the active state of child GameObjects to match the Rarity of the Model.
/// </summary>
public class HydraRarityRenderer : VersionedSubscriber<HydraRarityData>
{
	[SerializeField]
	GameObject[] meshes;
	[SerializeField]
	Rarities[] rarities;

	/// <summary>
	/// All meshes start hidden until a model arrives.
	/// </summary>
	void Awake()
	{
		showIndex(-1);
	}

	#region implemented abstract members of VersionedSubscriber

	/// <summary>
	/// The index into meshes is the position of the matching rarity in rarities, so the two arrays
	/// must line up entry by entry; a null or unlisted rarity hides every mesh.
	/// </summary>
	protected override void dirtyUpdate()
	{
		int i = -1;
		if (base.model.Value != null)
		{
			for (int j = 0; j < rarities.Length; ++j)
			{
				if (rarities[j] == (Rarities)base.model.Value)
				{
					i = j;
					break;
				}
			}
		}
		showIndex(i);
	}

	private void showIndex(int index)
	{
		for (int j = 0; j < meshes.Length; ++j)
		{
			meshes[j].SetActive(j == index);
		}
	}

	#endregion
}
