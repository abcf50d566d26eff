/*
 * Drives one RenderRoot child per entity. An Initialize overload stores the entity list, pairs
 * child roots with entities by index and sets each root's start point. updateCards then passes
 * each entity and its config to the matching root. Roots or entities past the shorter of the two
 * lists are ignored. Registration is done once in awake.
 */
using System;
using System.Collections.Generic;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using UnityEngine;

public class RenderAnimator : RenderRequester
{
    public int layer;

    private readonly List<DataComposition> compositions = new List<DataComposition>();
    private RenderRoot[] roots = new RenderRoot[0];

    /// <summary>
    /// Iterates the stored list without handing it out, so callers cannot add or remove entries
    /// through this property.
    /// </summary>
    public IEnumerable<DataComposition> Compositions
    {
        get
        {
            foreach (DataComposition composition in compositions)
            {
                yield return composition;
            }
        }
    }

    protected override void awake()
    {
        base.awake();

        register();
    }

    public void Initialize(IList<GlobalTransform> startPoints, IList<DataComposition> entities)
    {
        compositions.Clear();
        compositions.AddRange(entities);

        // Roots are re-read on every Initialize in GetComponentsInChildren order, and that order
        // decides which root gets which entity.
        roots = GetComponentsInChildren<RenderRoot>();

        for (int i = 0; i < roots.Length && i < entities.Count; i++)
        {
            // With 3 roots, 3 entities and 2 start points, the third root gets the identity
            // transform and an error is logged.
            if (startPoints.Count <= i)
            {
                Debug.LogError("No starting position passed in for entity: " + entities[i].GetOne<NameData>().Name);
                roots[i].ActualStartPoint = GlobalTransform.IdentityTransform;
                continue;
            }

            roots[i].ActualStartPoint = startPoints[i];
        }
    }

    public void Initialize(IDictionary<DataComposition, VisibilityConfiguration> cards, IList<DataComposition> entities)
    {
        compositions.Clear();
        compositions.AddRange(entities);

        roots = GetComponentsInChildren<RenderRoot>();

        for (int i = 0; i < roots.Length && i < entities.Count; i++)
        {
            if (!cards.ContainsKey(entities[i]))
            {
                Debug.LogError("No starting position reported for entity: " + entities[i].GetOne<NameData>().Name);
                roots[i].ActualStartPoint = GlobalTransform.IdentityTransform;
                continue;
            }

            // Only this overload sets InitialConfig. The start-point overload and the missing-key
            // branch leave it as it was.
            roots[i].InitialConfig = cards[entities[i]];
            roots[i].ActualStartPoint = cards[entities[i]].Transform;
        }
    }

    protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
    {
        for (int i = 0; i < roots.Length && i < compositions.Count; i++)
        {
            // Index i pairs the same root and entity that Initialize paired.
            roots[i].UpdateCard(compositions[i], getConfig(cards, compositions[i]));
        }
    }

    public override int Layer
    {
        get { return layer; }
    }

    public void SelfDestruct()
    {
        Destroy(gameObject);
    }
}
