/*
 * Publishes the watched stack's archetype composition through a SubscriptionProvider, or null when
 * the stack has no archetype.
 */
using hydra.deckeditor;
using UnityEngine;

public class StackArchetypeProvider : VersionedSubscriber<hydra.deckeditor.ArchetypeStack>
{
  [SerializeField]
  private SubscriptionProvider archetype;

  protected override void dirtyUpdate()
  {
    archetype.Data = (model.Archetype != null ? model.Archetype.Composition : null);
  }
}
