/*
 * Event arguments that carry one arbitrary object payload, set at construction.
 */
using System;

public class ClickEventArgs : EventArgs
{
	public readonly object Data;

	public ClickEventArgs(object data) => Data = data;
}
