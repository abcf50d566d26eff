using cardinal.adventure;
using UnityEngine;

namespace cardinal.src.landing
{
	/// <summary>
	/// The arena tile of the arena choice dialog; it carries the adventure mode it stands for.
	/// </summary>
	public class ArenaModeRenderer : MonoBehaviour
	{
		public AdventureModes Mode;
	}
}
