/*
 * When the subscribed guild model changes, picks the icon and background sprites for Fighters,
 * Mages or Thieves and puts them on two Images. A null value, or None, clears both sprites.
 */
using cardinal.src.rewards.data;
using solnerex.core;
using solnerex.core.rendererManagement.customRenderers;
using hydra.enums;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.rewards.rendering
{
  public class RewardGuildFrameRenderer : Subscriber<AssociatedGuild>
  {
    [SerializeField]
    private Sprite fightersIcon;
    [SerializeField]
    private Sprite thievesIcon;
    [SerializeField]
    private Sprite magesIcon;

    [SerializeField]
    private Sprite fightersBG;
    [SerializeField]
    private Sprite thievesBG;
    [SerializeField]
    private Sprite magesBG;

    [SerializeField]
    private Image iconImage;

    [SerializeField]
    private Image bgImage;

    protected override void modelChanged()
    {
      Sprite icon = null;
      Sprite bg = null;
      if (model.Value != null)
      {
        switch (model.Value)
        {
          case Guilds.Fighters:
            icon = fightersIcon;
            bg = fightersBG;
            break;
          case Guilds.Mages:
            icon = magesIcon;
            bg = magesBG;
            break;
          case Guilds.Thieves:
            icon = thievesIcon;
            bg = thievesBG;
            break;
        }
      }
      iconImage.sprite = icon;
      // Only the icon is resized to the chosen sprite's pixel size; the background keeps its
      // layout size.
      iconImage.SetNativeSize();
      bgImage.sprite = bg;
    }
  }
}
