/*
 * Uses LayoutAreaPage's layout and paging behaviour unchanged, as a separate component type.
 */
namespace cardinal.src.cardsScreen.paging
{
    using solnerex.core.data.composition;
    using solnerex.core.layout;
    using hydra.deckeditor;
    using hydra.deckeditor.data;
    using UnityEngine;

    public class DeckPage : LayoutAreaPage
    {
    }
}
