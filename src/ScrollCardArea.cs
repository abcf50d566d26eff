/*
 * Shows a deck edit list's items in a scroll view built from the prefab that the sibling
 * DeckCardsScroll supplies. Awake can create the scroll right away. createScroll creates it on
 * demand and enters it with the items. Each versioned dirty update pushes the current items into
 * an existing scroll, and destroyScroll exits the scroll before destroying its object.
 */
using cardinal.src.cardsScreen;
using cardinal.src.cardsScreen.paging;
using hydra.deckeditor.data;
using UnityEngine;

public class ScrollCardArea : VersionedView<DeckEditList>
{
    private LayoutAreaScroll scroll;
    private DeckCardsScroll scrollProvider;

    [SerializeField]
    private bool autoCreateScroll = true;

    private void Awake()
    {
        // The provider must sit on this same object; Awake and createScroll both read its prefab
        // from it.
        scrollProvider = GameObjectUtil.GetComponentOrThrow<DeckCardsScroll>(gameObject);

        if (autoCreateScroll)
        {
            scroll = GameObjectUtil.Instantiate(scrollProvider.GetPrefab(), transform);
        }
    }

    protected override void dirtyUpdate()
    {
        updateScroll();
    }

    private void exitScroll()
    {
        if (scroll != null)
        {
            scroll.exit();
        }
    }

    public void createScroll()
    {
        if (scroll == null)
        {
            scroll = GameObjectUtil.Instantiate(scrollProvider.GetPrefab(), transform);
        }

	   	scroll.enter(Model.Items);
	}

    private void updateScroll()
    {
        if (scroll != null)
        {
            scroll.ModifyContents(Model.Items);
        }
    }

    public void destroyScroll()
    {
        exitScroll();
        Destroy(scroll.gameObject);
    }
}
