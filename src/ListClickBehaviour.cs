/*
 * Base for behaviours reacting to clicks on items of the VersionedListRenderer on the same object.
 * Clicks on this transform, and every press the InputManager reports, are resolved to an item
 * renderer by walking the hit transforms. A resolved click goes to onItemClicked; a press that
 * hits no item of this list goes to nonItemMouseEvent. Start subscribes to the InputManager and
 * OnDestroy unsubscribes.
 */
using UnityEngine;
using solnerex.core.input.click;
using solnerex.core.events;
using solnerex.core.input;

[RequireComponent(typeof(VersionedListRenderer))]
public abstract class ListClickBehaviour : MonoBehaviour 
{
	protected VersionedListRenderer list;
	private InputManager inputManager;

	protected ListClickBehaviour()
	{
		
	}
	
	private void Start()
	{
		list = GetComponent<VersionedListRenderer>();
		transform.AddListener<ClickedEvent>(click);
		inputManager = InputManager.Find();
		inputManager.AddListener<PressStartedEvent>(looseMouseEvent);
	}

	private void OnDestroy()
	{
		if(inputManager != null)
		{
			inputManager.RemoveListener<PressStartedEvent>(looseMouseEvent);
		}
	}

	private void looseMouseEvent(PressStartedEvent evt)
	{
		int index;
		IHydraItemRenderer renderer;
		if(!getMouseRenderer(evt.Press, out index, out renderer))
		{
			nonItemMouseEvent(evt);
		}
	}

	private bool getMouseRenderer(Press press, out int index, out IHydraItemRenderer renderer)
	{
		renderer = null;
		index = -1;

		if(press.Down.Hit != null)
		{
			// Hit transforms are walked from the last entry back; only entries visited after this
			// list's own transform is met are checked, and a renderer the list has not indexed is
			// dropped so the search continues.
			var list = press.Down.Hit.Value.Transforms;
			bool foundListObject = false;
			for(int i = list.Length - 1; i >= 0; i--)
			{
				var hitObject = list[i];
				if(foundListObject)
				{
					renderer = hitObject.GetMonoInterface<IHydraItemRenderer>();
					if(renderer != null)
					{
						index = this.list.IndexOfRenderer(renderer);
						if(index < 0)
						{
							renderer = null;
						}
						else
						{
							break;
						}
					}
				}
				else if(hitObject == transform)
				{
					foundListObject = true;
				}
			}
		}

		return renderer != null;
	}
	
	private void click(ClickedEvent click)
	{
		int index;
		IHydraItemRenderer renderer;
		if(getMouseRenderer(click.Press, out index, out renderer))
		{
			onItemClicked(click, index, renderer);
		}
	}

	protected abstract void onItemClicked(ClickedEvent click, int index, IHydraItemRenderer item);

	protected virtual void nonItemMouseEvent(PressStartedEvent evt)
	{
		
	}
}
