using UnityEngine;

namespace cardinal.src.social
{
	/// <summary>
	/// Marks the social button that an anonymous account sees, so the landing tutorials can find it.
	/// </summary>
	public class AnonymousSocialButton : MonoBehaviour
	{
	}
}
