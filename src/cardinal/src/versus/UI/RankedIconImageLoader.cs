/*
 * Shows a rank's constellation art on the attached Image, loaded from Resources either as a sprite
 * or as a copy of a material.
 */
using cardinal.src.ranked;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.versus.UI
{
	[RequireComponent(typeof(UnityEngine.UI.Image))]
	public class RankedIconImageLoader:MonoBehaviour
	{
		public void Load(IRank rank)
		{


			string displayValue;

			RankUtil.ConstellationNames constellationName = RankUtil.RankToConstellationName(rank);
			displayValue = constellationName.ToString();
			
			// The resource name is the prefix followed by the constellation enum name. With the
			// default prefix, that is "rankedImageIcon_" plus that name.
			string rankMaterialName =prefix + displayValue;
			Image imageComponent = this.GetComponent<Image>();
			if (loadMaterial)
			{
				// The loaded material is copied so this object owns an instance it can destroy in
				// OnDestroy without touching the shared asset.
				materialInstance = new Material(Resources.Load<Material>(rankMaterialName));
				imageComponent.material = materialInstance;
			}
			else
			{
				Sprite rankSprite = Resources.Load<Sprite>(rankMaterialName);
				imageComponent.sprite = rankSprite;

			}
		}
		[SerializeField]
		bool loadMaterial = false;

		void OnDestroy()
		{
			if (materialInstance != null)
			{
				GameObject.Destroy(materialInstance);
			}
		}
		Material materialInstance;

		[SerializeField]
		private string prefix = "rankedImageIcon_";


	}
}
