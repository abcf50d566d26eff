using UnityEngine;

/// <summary>
/// Per-card effect driven by an animator: the animator moves the animated child, and the card is
/// drawn with that child's local transform.
/// </summary>
public abstract class EffectAnimator : MonoBehaviour
{
	[SerializeField]
	protected Animator animator;

	[SerializeField]
	protected Transform animatedChild;

	public LocalTransform GetTransform()
	{
		return new LocalTransform(animatedChild);
	}
}
