/*
 * Fades a heat-up material's tint alpha in while the pointer is over the card and out when it
 * leaves, and loops a sound while the card is hovered. Mouse-over changes set a target alpha of 1
 * or 0. update steps the alpha toward that target each frame, and starts or stops the loop when
 * the target moves to or from 1.
 */
using solnerex.core.events;
using solnerex.core.render;
using cardinal.src.ui;
using UnityEngine;

[RequireComponent(typeof(MouseOver))]
public class UnrevealedCardMouseover : Subscriber {

    [SerializeField]
    private SafeMaterial overHeatUp;

    [SerializeField]
    private string withinSoundLoop;

    [SerializeField]
    private float heatSpeed = .05f;

    private Color heatColor;
    private float heatMoveTowards;

    private MouseOver mouseOver;

    private bool cachedWithin;

    private AudioObject withinAudioObject;

    private void Awake() {
        mouseOver = GetComponent<MouseOver>();
        mouseOver.AddListener<MouseOver.Changed>(onMouseOverChanged);
        reset();
    }

    private void onMouseOverChanged() {
        heatMoveTowards = mouseOver.IsOver ? 1f : 0f;
    }

    private void reset() {
        // NaN means there is no target yet, so update neither fades nor starts the loop until the
        // first mouse-over change. New data resets the alpha to 0 in the same way.
        heatMoveTowards = float.NaN;
        heatColor = overHeatUp.Material.GetColor("_TintColor");
        heatColor.a = 0f;
        overHeatUp.Material.SetColor("_TintColor", heatColor);
    }

    protected override void dataChanged() {
        base.dataChanged();
        reset();
    }

    protected override void update() {
        base.update();
        
        var within = heatMoveTowards == 1f;
        if(within != cachedWithin) {
            cachedWithin = within;
            if(within) {
                withinAudioObject = AudioController.Play(withinSoundLoop);
            } else {
                stopWithin();
            }
        }

        if(!float.IsNaN(heatMoveTowards) && heatColor.a != heatMoveTowards) {
            // With heatSpeed .05, fading from 0 to 1 takes 20 updates.
            heatColor.a = Mathf.MoveTowards(heatColor.a, heatMoveTowards, heatSpeed);
            overHeatUp.Material.SetColor("_TintColor", heatColor);
        }
    }

    protected override void onDestroy() {
        mouseOver.RemoveListener<MouseOver.Changed>(onMouseOverChanged);
    }

    protected override void onDisable() {
        base.onDisable();
        stopWithin();
    }

    private void stopWithin() {
        if(withinAudioObject != null) {
            withinAudioObject.Stop();
            withinAudioObject = null;
        }
    }
}
