/*
 * Each frame, moves a progress value toward 1 (Forward) or 0 and pushes it to every DBAnimator on
 * each listed object.
 */
using UnityEngine;

public class DeckEditViewToggle : DBAnimator
{
    [SerializeField]
    DBAnimator[] animations;

    public bool Forward = false;

    public bool Instant = false;

    public float duration = 0.5f;

    protected override void Update()
    {
        // A non-positive duration is treated like Instant, which also avoids dividing by zero
        // below.
        if (this.Instant || this.duration <= 0)
        {
            this.Percent = this.Forward ? 1 : 0;
        }
        else if (this.Forward && this.Percent < 1)
        {
            // The step is deltaTime / duration, so a full sweep takes duration seconds; at 60 fps
            // with 0.5 s, each frame moves about 0.033.
            this.Percent = Mathf.MoveTowards(this.Percent, 1, Time.deltaTime / this.duration);
        }
        else if (!this.Forward && this.Percent > 0)
        {
            this.Percent = Mathf.MoveTowards(this.Percent, 0, Time.deltaTime / this.duration);
        }

	    base.Update();
    }

    protected override void update(float t)
    {
        // Each listed object may carry several DBAnimator components, and all of them receive the
        // same t.
        foreach (DBAnimator animator in this.animations)
        {
            foreach (DBAnimator moveAnim in animator.GetComponents<DBAnimator>())
            {
                moveAnim.Percent = t;
            }
        }
    }
}
