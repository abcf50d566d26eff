/*
 * On each model change, builds a texture asset name from the class enum name and loads it through
 * the assigned AssetBundleTexture.
 */
using hydra.enums;
using cardinal.src.assetBundles;
using UnityEngine;

namespace cardinal.src.adventure.classSelect
{
	[RequireComponent(typeof(MeshRenderer))]
	public class DisplayArenaClassMaterial : Subscriber<ArenaClassPickData>
	{
		[SerializeField]
		private string texturePathFormat = "{0}_normal_png";
		[SerializeField]
		private AssetBundleTexture abt;

		protected override void modelChanged()
		{
			// With the default format, a class enum named Abc gives "Abc_normal_png", which is
			// then loaded as "abc_normal_png".
			var texturePath = string.Format(texturePathFormat, EnumUtil.GetName(model.ClassName));	
			abt.LoadAsset(texturePath.ToLower());
		}
	}
}
