using solnerex.core.data.composition;

using UnityEngine;

/// <summary>
/// A simple model for managing whether an object should show a "read" icon, attached to that object
/// It's called a Deck Burst, because... small explosions are a visual effect of readiness
/// </summary>
public class DeckBurst : DataComponent
{
	/// <summary>
	/// Lets an object show an unread marker until the player sees it.
	/// </summary>
	public bool Unread { get; private set; }

	public void MarkAsRead()
	{
		Unread = false;		
	}

	public float LastModified { get; private set; }

	public void MarkDirty()
	{
		Unread = true;
		// Time.time is seconds since the game started, so LastModified can only be compared within
		// one session.
		LastModified = Time.time;
	}
}
