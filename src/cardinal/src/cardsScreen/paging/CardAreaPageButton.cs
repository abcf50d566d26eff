/*
 * Enables, and optionally shows, a page button depending on whether the PageableCardArea can move
 * in this button's direction, either within the items or across colour tabs. It polls the area
 * every frame and forwards clicks to paginateOrScroll.
 */
namespace cardinal.src.cardsScreen.paging
{
    using UnityEngine;
    using UnityEngine.UI;

    public class CardAreaPageButton : MonoBehaviour
    {
        [SerializeField]
        private PageableCardArea paging;

        [SerializeField]
        private bool isIncrement;

        [SerializeField]
        private Button button;

        [SerializeField]
        private bool hideIfNotPageable;

        private bool started;

        private void Awake()
        {
            button.onClick.AddListener(onClick);
            // Because started is still false here, the button begins disabled, and hidden when
            // hideIfNotPageable is set.
            updateButton();
        }

        private void Start()
        {
            started = true;
        }

        public void onClick()
        {
            this.paging.paginateOrScroll(this.isIncrement);
        }

        private void Update()
        {
            updateButton();
        }

        private void updateButton()
        {
            bool showButton;
            if (!started)
            {
                showButton = false;
            }
            else if (isIncrement)
            {
                showButton = paging.CanIncrement || paging.TabsCanIncrement;
            }
            else
            {
                showButton = paging.CanDecrement || paging.TabsCanDecrement;
            }

            button.interactable = showButton;
            // With hideIfNotPageable off, a button that can't page stays visible but disabled.
            bool visible = showButton || !hideIfNotPageable;
            // SetActive is called only when visibility actually changes, not every frame.
            if (button.gameObject.activeSelf != visible)
            {
                button.gameObject.SetActive(visible);
            }
        }
    }
}
