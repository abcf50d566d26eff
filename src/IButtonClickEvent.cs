/*
 * Lets a component publish a Click event carrying ClickEventArgs to its subscribers.
 */
using System;

public interface IButtonClickEvent {
    event EventHandler<ClickEventArgs> Click;
}
