using UnityEngine;



namespace cardinal.src.animation
{
	/// <summary>
	/// Writes floatValue to the renderer's material every frame. Renderer.material gives this
	/// renderer its own copy.
	/// </summary>
	[RequireComponent( typeof( ParticleSystem ))] 
	public class ParticleFloatExposer : MonoBehaviour
	{
		Renderer pSystem;
		[SerializeField] private float floatValue		= 0f;
		[SerializeField] private string property		= "_Dissolver";

		// Use this for initialization
		void Start ()
		{
			pSystem = GetComponent<Renderer>();
		}

		// Update is called once per frame
		void Update ()
		{
			pSystem.material.SetFloat( property, floatValue );
		}
	}
}
