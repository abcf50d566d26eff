/*
 * Shows up to two illustration textures on a renderer's material, sized and revealed through
 * Animator parameters. Show and Hide return coroutines that keep running until
 * Event_SignalUnblocked clears the shared blocking flag. On mobile with a target RenderTexture,
 * the unblock event can flatten the layered material into that texture with Graphics.Blit and swap
 * the renderer to a single-texture material. Show and Hide switch back to the layered material.
 */
using System;
using System.Collections;
using UnityEngine;

namespace cardinal.src.match {
  [RequireComponent(typeof (Animator))]
  public class PlaymatIllustration : MonoBehaviour {
    [SerializeField]
    private Renderer render;

    [SerializeField]
    private string leftImageProperty = "_Illustration1";
    [SerializeField]
    private string rightImageProperty = "_Illustration2";

    private Texture leftImage;
    private Texture rightImage;
    /// <summary>
    /// Hidden serialized value that is written to _Dissolver just before blitting.
    /// </summary>
    [SerializeField, HideInInspector]
    private float dissolver = 0;
    [SerializeField, HideInInspector]
    private Vector2 illustration1Scale = Vector2.zero, illustration1Offset = Vector2.zero, illustration2Scale = Vector2.zero , illustration2Offset = Vector2.zero;
    [SerializeField]
    private RenderTexture blitOnComplete;

    private Material preBlitMaterial;
    private Material blittedMaterial;
    private Animator animator;
    private Material material;

    private void Awake() {
      this.GetComponentOrThrow(out animator);

      // Reading render.material gives the renderer its own material instance, which
      // preBlitMaterial keeps. The scale and offset captured here are restored onto it before
      // every blit.
      if (render.material.HasProperty("_Illustration1")) {
        illustration1Scale = render.material.GetTextureScale("_Illustration1");
        illustration1Offset = render.material.GetTextureOffset("_Illustration1");
      }
      if (render.material.HasProperty("_Illustration2")) {
        illustration2Scale = render.material.GetTextureScale("_Illustration2");
        illustration2Offset = render.material.GetTextureOffset("_Illustration2");
      }
      preBlitMaterial = render.material;
      // Clear passes no images, so Show returns early without touching the Show bool. The two
      // lines after it force an instant hidden state.
      Clear();
      animator.SetBool("Instant", true);
      animator.SetBool("Show", false);
    }

    public void Clear() {
      Show(null, 4, null, 4, true);
    }

    /// <summary>
    /// Switches back to preBlitMaterial first, so the textures land on the layered material and not
    /// on a flattened one. The first material seen is cached and destroyed in OnDestroy.
    /// </summary>
    public Coroutine Show(Texture leftImage, int leftSize, Texture rightImage, int rightSize, Boolean instant = false) {
      render.material = preBlitMaterial;
      if(material == null) {
        material = render.material;
      }

      this.leftImage = leftImage;
      this.rightImage = rightImage;

      material.SetTexture(leftImageProperty, this.leftImage);
      material.SetTexture(rightImageProperty, this.rightImage);

      animator.SetInteger("LeftSize", leftSize);
      animator.SetInteger("RightSize", rightSize);

      // No images: nothing is shown and null is returned. Instant: both bools are set and null is
      // returned. Otherwise the animated reveal runs as a coroutine.
      if (leftImage == null && rightImage == null) {
        return null;
      } else if (instant) {
        animator.SetBool("Instant", true);
        animator.SetBool("Show", true);
        return null;
      } else {
        return StartCoroutine(play());
      }
    }

    /// <summary>
    /// Shared by play and hide. Only Event_SignalUnblocked clears it.
    /// </summary>
    private Boolean blocking;

    IEnumerator play() {
      blocking = true;

      animator.SetBool("Instant", false);
      animator.SetBool("Show", true);

      while (blocking) {
        yield return null;
      }
    }

    public void Event_SignalUnblocked(Int32 illustrationsDrawn) {
      blocking = false;
      // True when either image is set. A blit then happens only if at least one illustration was
      // reported drawn. With no images the blit always happens.
      bool clear = (leftImage != null || rightImage != null);
      if (Application.isMobilePlatform && blitOnComplete != null) {
        if(!clear || illustrationsDrawn > 0) {
          preBlitMaterial.SetTextureScale("_Illustration1", illustration1Scale);
          preBlitMaterial.SetTextureOffset("_Illustration1", illustration1Offset);
          preBlitMaterial.SetTextureScale("_Illustration2", illustration2Scale);
          preBlitMaterial.SetTextureOffset("_Illustration2", illustration2Offset);
          preBlitMaterial.SetFloat("_Dissolver", dissolver);
          // Lighting is ignored only for the duration of the blit and then turned back on for the
          // layered material.
          preBlitMaterial.SetFloat("_IgnoreLighting", 1);
          blitOnComplete.DiscardContents();
          Graphics.Blit(preBlitMaterial.mainTexture, blitOnComplete, preBlitMaterial);
          preBlitMaterial.SetFloat("_IgnoreLighting", 0);

          blittedMaterial = new Material(Shader.Find("Custom/PlaymatIllustrationFlattened"));
          blittedMaterial.mainTexture = blitOnComplete;

          render.material = blittedMaterial;
        }
      }
    }

    public Coroutine Hide() {
      // Animates only while Show is set, otherwise returns null. Any flattened material is dropped
      // first so the hide plays on the layered one.
      if (animator.GetBool("Show")) {
        if (blittedMaterial != null) {
          render.material = preBlitMaterial;
          Destroy(blittedMaterial);
          blittedMaterial = null;
        }
        return StartCoroutine(hide());
      }
      return null;
    }

    IEnumerator hide() {
      blocking = true;

      animator.SetBool("Instant", false);
      animator.SetBool("Show", false);

      while (blocking) {
        yield return null;
      }
    }

    private void OnDestroy() {
      if (material != null) {
        Destroy(material);
      }
    }
  }
}
