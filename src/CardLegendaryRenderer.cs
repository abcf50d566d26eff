/*
 * Shows every gem object while the model has no icons, and hides them all once at least one icon
 * exists.
 */
using UnityEngine;

public class CardLegendaryRenderer : VersionedSubscriber<CardIconAreaModel>
{
  [SerializeField] private GameObject[] gems;

  protected override void dirtyUpdate ()
  {
    int value = model.Icons.Count > 0 ? 0 : 1;
    bool gemsAreActive = value != 0;

    for (int i = 0; i < gems.Length; i ++)
      gems[i].SetActive(gemsAreActive);
  }
}
