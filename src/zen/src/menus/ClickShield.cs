/*
 * Sets whether a canvas group catches pointer raycasts, so turning the shield on blocks clicks to
 * the UI behind it.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace zen.src.menus
{
  public class ClickShield : MonoBehaviour
  {
    [SerializeField]
    CanvasGroup shield = null;

    public void DisableClicks()
    {
      shield.blocksRaycasts = true;
    }

    public void EnableClicks()
    {
      shield.blocksRaycasts = false;
    }
  }
}
