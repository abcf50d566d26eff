/*
 * Switches between a small and a large text object. When the stored text is non-empty and would
 * overflow the small text area, the large object is shown; otherwise the small one is. Only a
 * changed value passes through SetText to the swap.
 */
using UnityEngine;
using System;

namespace cardinal.src.card
{
  public class SplitSizeTextRender : MonoBehaviour
  {
    [SerializeField] private GameObject smallText;
    [SerializeField] private FreeTypePluginTextArea smallTextArea;
    [SerializeField] private GameObject largeText;

    private string text;

    public bool TextRequiresLarge (string text)
    {
      return !String.IsNullOrEmpty(text) && smallTextArea.GetTextWillOverflow(text);
    }

    /// <summary>
    /// Activates whichever of the two objects matches activeText and deactivates the other.
    /// </summary>
    void setActiveText (GameObject activeText)
    {
      smallText.SetActive(smallText == activeText);
      largeText.SetActive(largeText == activeText);
    }

    public void SetText (string value)
    {
      if (text != value)
      {
        text = value;
        dirtyUpdate();
      }
    }

    void dirtyUpdate ()
    {
      if (TextRequiresLarge(text))
      {
        setActiveText(largeText);
      }
      else
      {
        setActiveText(smallText);
      }
    }
  }
}
