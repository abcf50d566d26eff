/*
 * Tints the Toggle's image with ActiveColor while it is on and InactiveColor while off, listening
 * only while enabled and applying the current state at once so the tint is right before any
 * change.
 */
using UnityEngine;
using UnityEngine.UI;

namespace zen.src.match.monobehaviours
{
  [RequireComponent(typeof(Toggle))]
  public class ToggleColor : MonoBehaviour
  {
    [SerializeField]
    private Color ActiveColor;
    [SerializeField]
    private Color InactiveColor;

    private Toggle toggle;

    private void OnEnable()
    {
      toggle = GetComponent<Toggle>();
      toggle.onValueChanged.AddListener(UpdateColor);
      UpdateColor(toggle.isOn);
    }

    private void OnDisable()
    {
      toggle.onValueChanged.RemoveListener(UpdateColor);
    }

    private void UpdateColor(bool active)
    {
      toggle.image.color = active ? ActiveColor : InactiveColor;
    }
  }
}
