using UnityEngine;

/// <summary>
/// An animation driven by a percent from 0 to 1: each frame the percent has changed, update is
/// handed the new value.
/// </summary>
public abstract class DBAnimator : MonoBehaviour
{
    public float Percent;

    private float? applied;

    protected virtual void Update()
    {
        if (applied != Percent)
        {
            applied = Percent;
            update(Percent);
        }
    }

    protected abstract void update(float t);
}
