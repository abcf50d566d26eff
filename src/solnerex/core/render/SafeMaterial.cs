using UnityEngine;

namespace solnerex.core.render
{
	/// <summary>
	/// Hands out this object's own copy of its renderer's material, so changes made through it never
	/// reach the shared material asset. The copy is made on first use and destroyed with this component.
	/// </summary>
	[RequireComponent(typeof(Renderer))]
	public class SafeMaterial : MonoBehaviour
	{
		Material material;

		public Material Material
		{
			get
			{
				if( material == null )
				{
					Renderer target = GetComponent<Renderer>();
					material = new Material(target.sharedMaterial);
					target.sharedMaterial = material;
				}
				return material;
			}
		}

		void OnDestroy()
		{
			if( material != null )
			{
				Destroy(material);
			}
		}
	}
}
