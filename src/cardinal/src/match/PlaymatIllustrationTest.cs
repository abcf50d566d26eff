/*
 * Lets the inspector trigger a PlaymatIllustration reveal. Ticking play runs one Show with the
 * left and right sizes from the chosen Sizes value, then play is reset.
 */
using System;
using UnityEngine;

using Object = UnityEngine.Object;

namespace cardinal.src.match {
  [RequireComponent(typeof (PlaymatIllustration))]
  public class PlaymatIllustrationTest : MonoBehaviour {
    public enum Sizes {
      FourTwo, FourFour, SixTwo
    }

    [SerializeField]
    private Texture leftTwo;
    [SerializeField]
    private Texture leftFour;
    [SerializeField]
    private Texture rightTwo;
    [SerializeField]
    private Texture rightFour;

    [SerializeField]
    private Sizes size = Sizes.FourFour;
    [SerializeField]
    private Boolean play = false;

    private PlaymatIllustration animator;
    private void Awake() {
      this.GetComponentOrThrow(out animator);
    }

    private void Update() {
      if (play) {
        int left, right;
        getSizes(size, out left, out right);
        // A size of 4 or more uses the four-variant texture: SixTwo shows leftFour at size 6 and
        // rightTwo at size 2.
        Texture leftImage = (left >= 4) ? leftFour : leftTwo;
        Texture rightImage = (right >= 4) ? rightFour : rightTwo;
        animator.Show(leftImage, left, rightImage, right);
      }
      play = false;
    }

    private static void getSizes(Sizes size, out int leftSize, out int rightSize) {
      switch (size) {
        case Sizes.FourTwo:
          leftSize = 4;
          rightSize = 2;
          break;
        case Sizes.FourFour:
          leftSize = 4;
          rightSize = 4;
          break;
        case Sizes.SixTwo:
          leftSize = 6;
          rightSize = 2;
          break;
        // Unknown values give sizes 0 and 0, which select the two-variant textures.
        default:
          leftSize = 0;
          rightSize = 0;
          break;
      }
    }
  }
}
