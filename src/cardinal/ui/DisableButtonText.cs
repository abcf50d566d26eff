/*
 * Grays out a Text while the nearest Button on this object or its parents is not interactable, and
 * restores the earlier color when the button becomes interactable again. UpdateColor acts only
 * when interactable differs from previousState, which starts true. An already interactable button
 * therefore causes no change, and the color saved when the button is disabled is the one that gets
 * restored.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.ui
{
    [RequireComponent(typeof(Text))]
    public class DisableButtonText : MonoBehaviour
    {
        [SerializeField]
        private Color disabledColor = Color.gray;

        private Text text;
        private Button button;
        private bool previousState;
        private Color? restoreColor;

        private void Awake()
		{
            text = GetComponent<Text>();
            previousState = true;
		}

        private void Start()
        {
            button = GetComponentInParent<Button>();
            UpdateColor();
        }

        private void Update()
        {
            UpdateColor();
        }

        private void UpdateColor()
        {
            if (button != null && previousState != button.interactable)
            {
                previousState = button.interactable;
                if (!previousState)
                {
                    restoreColor = text.color;
                    text.color = disabledColor;
                }
                else if (restoreColor != null)
                {
                    text.color = restoreColor.Value;
                    restoreColor = null;
                }
            }
        }
    }
}
