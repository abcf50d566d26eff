/*
 * Shows titleObject while the pointer hovers over this element, but only when the subscribed
 * AccountTitleData has a non-empty localized title. The pointer events only record isOver; update
 * applies a change once, and cachedIsOver remembers the state it last applied.
 */
using cardinal.src.account;
using solnerex.core.input;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace cardinal.src.match.monobehaviours
{
  internal class TitleDataVisibilityController : Subscriber<AccountTitleData>,
    IPointerEnterHandler,
    IPointerExitHandler
  {
    bool isOver;
    bool titleExists;
    #pragma warning disable CS0649 // Field 'TitleDataVisibilityController.titleObject' is never assigned to, and will always have its default value null
    [SerializeField]
    GameObject titleObject;
    #pragma warning restore CS0649

    InputManager input;
    protected override void start()
    {
      input = InputManager.Find();
    }

    protected override void modelChanged()
    {
      base.modelChanged();
      titleExists = !String.IsNullOrEmpty(model.LocalizedTitle);
    }

    bool cachedIsOver;
    protected override void update()
    {
      // While no title exists the hover state is not applied, and cachedIsOver keeps its old value
      // until a title appears.
      if(cachedIsOver != isOver && titleExists)
      {
        cachedIsOver = isOver;
        titleObject.SetActive(isOver);
      }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
      isOver = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
      isOver = false;
    }
  }
}
