/*
 * Tints the required Image with one of two colors based on whether the referenced Button is
 * interactable. It checks every frame but writes the color only when that state changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using zen.src.ui;

namespace zen.src.menus {
  [RequireComponent(typeof(Image))]
  class InteractableColor : MonoBehaviour {
    [SerializeField] private Button button = null;
    [SerializeField] private Color interactableColor = Color.white;
    [SerializeField] private Color uninteractableColor = Color.white;

    private Image image;

    /// <summary>
    /// Last interactable state applied to the image; it starts false.
    /// </summary>
    private bool cachedValue;

    void Start() {
      image = GetComponent<Image>();
    }

    void Update() {
      if (button.interactable != cachedValue) {
        image.color = !button.interactable ? uninteractableColor : interactableColor;
        cachedValue = button.interactable;
      }
    }
  }
}
