/*
 * Flips its own GameObject between active and inactive each time Toggle is called.
 */
using UnityEngine;

namespace cardinal.ui
{
    public class GameObjectToggle : MonoBehaviour
    {
        [SerializeField]
        bool hideOnClick = true;

        public void Toggle()
        {
            gameObject.SetActive(!gameObject.activeSelf);
        }

        void LateUpdate()
        {
            if (hideOnClick && Input.GetMouseButtonDown(0))
            {
            }
        }
    }
}
