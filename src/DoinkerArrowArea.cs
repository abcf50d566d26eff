/*
 * Places arrow objects over cards on each render update by projecting a card's world position
 * through the main camera to screen space and back through the UI camera at a fixed depth. The
 * repository's map pairs entities with arrows. Arrows whose entity is among the requested cards
 * are moved, activated and played. Arrows on the repository's hide list are switched off while any
 * moz is active.
 */
using System.Collections.Generic;
using cardinal.src.ui.moz;
using solnerex.core;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using solnerex.core.match;
using solnerex.core.data.composition;

using UnityEngine;

[RequireComponent(typeof (DoinkerRepository))]
public class DoinkerArrowArea : RenderRequester {
    private PlaymatMozController mozController;
    private Camera uiCamera;

    [SerializeField]
    private float doinkerDepth = 1f;
    private DoinkerRepository doinkers;

    protected override void start() {
        base.start();
        // The camera comes from a parent object and is the one used to turn screen points back
        // into world positions.
        uiCamera = GetComponentInParent<Camera>();
        doinkers = transform.GetComponent<DoinkerRepository>();
        // TryFind can leave mozController null, in which case the moz hiding step in updateCards
        // is skipped.
        Finder.TryFind<PlaymatMozController>(out mozController);
    }

    protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards) {
        // Refreshes the entity-to-arrow map before it is walked.
        doinkers.UpdateMap();

        foreach (KeyValuePair<EntityComponent, DoinkerArrow> pair in doinkers.Map) {
            if(pair.Value == null) {
                continue;
            }

            bool requestedDirectly = false;

            if (cards.ContainsKey(pair.Key)) {
                VisibilityConfiguration config = getConfig(cards, pair.Key);

                if(pair.Value != null) {
                    Vector3 coord = Camera.main.WorldToScreenPoint(config.Transform.position);

                    // For ScreenToWorldPoint, z is the distance in front of the camera, so each
                    // arrow sits doinkerDepth units (1 by default) from uiCamera.
                    coord.z = doinkerDepth;

                    Vector3 unityPosition = uiCamera.ScreenToWorldPoint(coord);

                    pair.Value.transform.position = unityPosition;
                    // After the world position is set, local z is zeroed so the arrow lies flat in
                    // its parent's plane.
                    unityPosition = pair.Value.transform.localPosition;
                    unityPosition.z = 0f;
                    pair.Value.transform.localPosition = unityPosition;
                    if(!pair.Value.gameObject.activeSelf) {
                        pair.Value.gameObject.SetActive(true);
                    }

                    requestedDirectly = true;
                }
            }

            // Runs whether or not the arrow was placed this update, and can turn off an arrow just
            // activated above, which then stops Play below from running.
            if(mozController != null && doinkers.hideOnMozMap.Contains(pair.Value)) {
                pair.Value.gameObject.SetActive(!mozController.IsAnyMozActive());
            }

			if(requestedDirectly && pair.Value.gameObject.activeSelf) {
                pair.Value.Play();
            }
        }
    }

    public override int Layer {
        get {
            return 9;
        }
    }
}
