using solnerex.core.archetypes;
using game.deckeditor;
using UnityEngine;

/// <summary>
/// Extend the archetype stack renderer to pair with data requested from an archetype requester.
/// </summary>
public class ComplicatedStackRenderer : ArchetypeStackCardRenderer
{
    /// <summary>
    /// Archetype requester for a set of data.
    /// </summary>
    [SerializeField]
    private ArchetypeRequester requester = null;

    /// <summary>
    /// Cache model in order to filter requests.
    /// </summary>
    private ArchetypeComponent cachedArch = null;

    /// <inheritdoc cref="MonoBehaviour.Awake"/>
    private void Awake()
    {
        if (this.requester == null)
        {
            Debug.LogError("Requester required.", this);
            // Disabling stops further updates from reaching the null requester.
            this.enabled = false;
            return;
        }
    }

    /// <inheritdoc cref="ArchetypeStackCardRenderer.dirtyUpdate"/>
    protected override void dirtyUpdate()
    {
        base.dirtyUpdate();

        // Reference comparison, so the requester is only updated when the archetype object
        // changes, not on every dirty update.
        if (this.cachedArch != this.Model.Archetype)
        {
            this.cachedArch = this.Model.Archetype;

            // A null archetype is still cached, so a later return to the same non-null archetype
            // issues a new request.
            if (this.Model.Archetype != null)
            {
                // The composition is cloned so the requester gets its own component rather than
                // the model's shared one.
                this.requester.Archetype = this.Model.Archetype.Composition.Clone()
                    .GetOne<ArchetypeComponent>();
            }
        }
    }
}
