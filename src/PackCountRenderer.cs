/*
 * Shows a pack count as text over a background mesh, and hides both while there is no model or the
 * count is one or less. The show setter toggles both objects together.
 */
using System;
using UnityEngine;

public class PackCountRenderer : VersionedSubscriber<CountData> {

    [SerializeField]
    private FreeTypePluginTextArea textArea;

    [SerializeField]
    private MeshRenderer countBackMesh;

    void Awake() {
        show = false;
    }

    protected override void dirtyUpdate() {
        if (model == null || model.Count <= 1) {
            show = false;
        } else {
            show = true;
            textArea.Text = model.Count.ToString();
        }
    }

    private bool show {
        set {
            textArea.gameObject.SetActive(value);
            countBackMesh.gameObject.SetActive(value);
        }
    }
}
