/*
 * Holds one entity's transform state and runs its modules in order on each update. Awake collects
 * the RenderRootModule components below it and sorts them. UpdateCard first snaps to the optional
 * static path's transform, then lets each module adjust the root or the config in turn.
 */
using solnerex.core.rendererManagement.configData;
using UnityEngine;
using solnerex.core.data.composition;

public class RenderRoot : MonoBehaviour
{
    [SerializeField]
    private RenderRootStaticPath staticPath;

    private GlobalTransform actualStartPoint;
    private RenderRootModule[] modules;
    private bool started;

    public RenderRootStaticPath StaticPath
    {
        get { return staticPath; }
    }

    public GlobalTransform ActualStartPoint
    {
        get { return actualStartPoint; }
        set
        {
            actualStartPoint = value;
            // started turns true in Awake, so a start point is applied to the transform at once
            // only if it is set before Awake. Later values are just stored for modules to read.
            if (!started)
            {
                value.ApplyToTransform(transform);
            }
        }
    }

    private void Awake()
    {
        modules = GetComponentsInChildren<RenderRootModule>();
        // Sorting uses RenderRootModule.CompareTo, so lower ExecutionOrder values run first.
        System.Array.Sort(modules);
        started = true;
    }

    public void UpdateCard(DataComposition card, VisibilityConfiguration config)
    {
        if (staticPath != null)
        {
            GlobalTransform gt = new GlobalTransform(staticPath.transform);
            gt.ApplyToTransform(transform);
        }

        foreach (RenderRootModule module in modules)
        {
            module.UpdateCard(this, card, config);
        }
    }

    /// <summary>
    /// The configuration reported for this root's entity when the animator was initialized from
    /// reported cards; modules read it to restore the card's starting flavours.
    /// </summary>
    public VisibilityConfiguration InitialConfig { get; set; }
}
