/*
 * Awake destroys the host GameObject. OnValueChanged copies the slider's value into
 * Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;
using solnerex.core;

namespace zen.src.match.monobehaviours.renderers {
  public class TimeScaleCheatRenderer : MonoBehaviour {
    [SerializeField]
    private Slider slider;

    private void Awake() {
      GameObject.Destroy(gameObject);
    }

    public void OnValueChanged() {
      Time.timeScale = slider.value;
    }
  }
}
