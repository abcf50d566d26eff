/*
 * Fades a renderer's material between fully transparent and opaque over time. Awake takes the
 * renderer's material instance and picks the shader property to drive. FadeTo or SetToFade sets a
 * target and direction. Each Update then moves fadePercent toward the target and writes the
 * curve's output to the material. Show toggles the GameObject's active state, and Update runs only
 * while the object is active.
 */
using UnityEngine;

public class MonoFadeable : MonoBehaviour, IFadeable
{
    [SerializeField]
    protected float fadeDuration = .25f;
    protected FadeFunction fadeFunction = FadeUtils.LinearFade;
    protected string alphaValue, alphaColor;
    protected float fadePercent = 1f;
    protected float fadeStart, fadeEnd;

    protected Material cachedMaterial;

    protected bool show = true;

    public FadeFunction FadeFunction
    {
        get { return fadeFunction ?? (fadeFunction = FadeUtils.LinearFade); }
        set { fadeFunction = value; }
    }

    public FadeState CurrentState { get; private set; }
    public float TargetPercent { get; private set; }

    protected virtual void Awake()
    {
        TargetPercent = 1f;

        getCachedMaterial();

        // Subclasses may assign the property names before this runs; only unset names get these
        // defaults.
        alphaColor = alphaColor ?? "_Color";
        alphaValue = alphaValue ?? "_Alpha";

        if (!cachedMaterial.HasProperty(alphaValue) && !cachedMaterial.HasProperty(alphaColor))
        {
            Debug.LogError("Cached material has neither a " + alphaValue + " or a " + alphaColor + " property. This object will not fade.");
        }

        updateShow();
    }

    protected virtual void getCachedMaterial()
    {
        // Renderer.material returns a per-object copy, which is why OnDestroy destroys it.
        cachedMaterial = GetComponent<Renderer>().material;
    }

    protected virtual void OnDestroy()
    {
        Destroy(cachedMaterial);
    }

    protected virtual void updateShow()
    {
        gameObject.SetActive(show);
        if (show)
        {
            updateFade();
        }
    }

    protected virtual void Update()
    {
        if (CurrentState != FadeState.FadeComplete)
        {
            float change = Time.deltaTime / fadeDuration;
            // A full 0 to 1 fade takes fadeDuration seconds. At 0.25s and 60 fps each frame moves
            // about 0.067, so it takes about 15 frames. With a zero duration, change is infinite
            // and the value snaps to the target at once.
            fadePercent += CurrentState == FadeState.FadingUp ? change : -change;

            if (CurrentState == FadeState.FadingUp && fadePercent >= TargetPercent)
            {
                fadePercent = TargetPercent;
            }
            else if (CurrentState == FadeState.FadingDown && fadePercent <= TargetPercent)
            {
                fadePercent = TargetPercent;
            }
            updateFade();
            // CurrentState starts as FadingUp, the enum default. The first Update therefore
            // overshoots 1, clamps to the target of 1 and completes.
            if (fadePercent == TargetPercent)
            {
                CurrentState = FadeState.FadeComplete;
            }
        }
    }

    private void updateFade()
    {
        if (cachedMaterial == null)
        {
            return;
        }
        // A float alpha property takes priority; the colour's alpha is used only when the float is
        // absent.
        if (cachedMaterial.HasProperty(alphaValue))
        {
            cachedMaterial.SetFloat(alphaValue, fadeFunction(fadePercent));
        }
        else if (cachedMaterial.HasProperty(alphaColor))
        {
            Color col = cachedMaterial.GetColor(alphaColor);
            col.a = fadeFunction(fadePercent);
            cachedMaterial.SetColor(alphaColor, col);
        }
    }

    public virtual float FadeDuration { get { return fadeDuration; } }

    public virtual void FadeTo(float percent)
    {
        TargetPercent = Mathf.Clamp01(percent);

        if (fadePercent == TargetPercent)
        {
            CurrentState = FadeState.FadeComplete;
            return;
        }

        CurrentState = fadePercent < TargetPercent ? FadeState.FadingUp : FadeState.FadingDown;

        fadeStart = Time.time;
        // The time span scales with the distance left: from 0.2 to 0.8 with a 0.25s duration,
        // fadeEnd is 0.15s after fadeStart.
        fadeEnd = Time.time + (fadeDuration * Mathf.Abs(TargetPercent - fadePercent));
    }

    public virtual void SetToFade(float percent)
    {
        TargetPercent = Mathf.Clamp01(percent);
        // The direction comes from the old value before it jumps. For a percent in 0..1, the next
        // Update overshoots and clamps to the target, completing within one frame.
        CurrentState = fadePercent < TargetPercent ? FadeState.FadingUp : FadeState.FadingDown;
        fadePercent = percent;
    }

    public virtual bool Show
    {
        get { return show; }
        set
        {
            if (show != value)
            {
                show = value;
                updateShow();
            }
        }
    }

    public enum FadeState
    {
        FadingUp,
        FadingDown,
        FadeComplete
    }
}
