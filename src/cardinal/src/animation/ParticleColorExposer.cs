using UnityEngine;



namespace cardinal.src.animation
{
	/// <summary>
	/// Writes colorValue to the renderer's material every frame. Renderer.material gives this
	/// renderer its own copy.
	/// </summary>
	[RequireComponent( typeof( ParticleSystem ))] 
	public class ParticleColorExposer : MonoBehaviour
	{
		Renderer pSystem;
		[SerializeField] private Color colorValue		= Color.white;
		[SerializeField] private string property		= "_TintColor";

		// Use this for initialization
		void Start ()
		{
			pSystem = GetComponent<Renderer>();
		}

		// Update is called once per frame
		void Update ()
		{
			pSystem.material.SetColor( property, colorValue );
		}

	}
}
