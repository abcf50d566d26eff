/*
 * Typed item renderer that adds a settable Data of type T to the untyped renderer, game-object and
 * list-item contracts.
 */
using solnerex.core;
using solnerex.core.layout.itemlist;
using UnityEngine;

public interface IHydraItemRenderer<T> : IHydraItemRenderer, IGameObject, IListItem {
    T Data { get; set; }
}
