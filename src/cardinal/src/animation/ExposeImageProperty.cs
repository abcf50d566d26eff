/*
 * Each frame, copies floatValue into the named float property of the material on this object's
 * Image; Start caches that material first.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.animation
{
	[RequireComponent( typeof( Image ))]
	public class ExposeImageProperty : MonoBehaviour
	{
		private Image image;
		private Material mat;

		[SerializeField] private string property	= "_Dissolver";
		[SerializeField] private float floatValue	= 0f;

		void Start()
		{
			image	= GetComponent<Image>();
			mat		= image.material;
		}

		void Update()
		{
			mat.SetFloat( property, floatValue );
		}
	}
}
