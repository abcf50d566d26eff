/*
 * Serializable bundle pairing an Animation with a clip and a Reverse flag.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationWithDirection {
  public Animation Animation;
  public AnimationClip Clip;
  public bool Reverse = false;
}
