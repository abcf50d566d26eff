/*
 * Shows a "new" effect on a collection item while its model reports it as new. When the card is
 * clicked, it acknowledges the model if ClearNewOnClick is set. Each update waits one frame in a
 * coroutine before it checks IsNew.
 */
using System.Collections;
using cardinal.cards.data;
using solnerex.core.events;
using hydra.collection.data;

public class NewCollectionItem : VersionedSubscriber<NewItemData>
{
	#pragma warning disable 649
	[UnityEngine.SerializeField] private TriggeredInstantiator effect;
	#pragma warning restore 649

	private UnityEngine.GameObject effectInstance;

	public bool ClearNewOnClick = true;

	protected override void start()
	{
		base.start();

		transform.AddListener<CardClicked>(handleCardClicked);
	}

	protected override void onDestroy()
	{
		base.onDestroy();

		transform.RemoveListener<CardClicked>(handleCardClicked);
	}

	private void handleCardClicked()
	{
		if (ClearNewOnClick && model != null)
		{
			model.Acknowledge();
		}
	}

	protected override void dirtyUpdate()
	{
		StartCoroutine(delayedUpdate());
	}

	private IEnumerator delayedUpdate()
	{
		yield return null;
		if (this.model.IsNew)
		{
			activate();
		}
		else
		{
			deactivate();
		}
	}

	private void activate()
	{
		effectInstance = effect.Instantiate();
		effectInstance.SetActive(true);
	}

	private void deactivate()
	{
		// Before any activation there is no instance, so deactivating does nothing.
		if (effectInstance != null)
		{
			effectInstance.SetActive(false);
		}
	}
}
