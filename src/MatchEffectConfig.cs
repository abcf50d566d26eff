using UnityEngine;

/// <summary>
/// Root of a match effect prefab. BlockDuration is how long the effect holds the sequence that
/// plays it, in seconds.
/// </summary>
public class MatchEffectConfig : MonoBehaviour
{
	[SerializeField]
	private float blockDuration = 0f;

	public float BlockDuration { get { return blockDuration; } }

	[SerializeField]
	private bool lookAt = false;

	public bool LookAt { get { return lookAt; } }
}
