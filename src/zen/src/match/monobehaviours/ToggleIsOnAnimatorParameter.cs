/*
 * Copies the Toggle's isOn state into the Animator's "IsOn" bool every frame, by polling in Update
 * instead of listening for value changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace zen.src.match.monobehaviours
{
  [RequireComponent(typeof(Animator))]
  [RequireComponent(typeof(Toggle))]
  public class ToggleIsOnAnimatorParameter : MonoBehaviour
  {
    private Animator animator = null;
    private Toggle toggle = null;


    private void Start()
    {
      animator = GetComponent<Animator>();
      toggle = GetComponent<Toggle>();
    }

    private void Update()
    {
      animator.SetBool("IsOn", toggle.isOn);
    }
  }
}
