/*
 * Handles a click on the pack-opening store button by starting a coroutine that shows a spinner
 * while the products provider and store factory load their data, then changes to the packs store
 * scene.
 */
using System.Collections;
using UnityEngine;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.@async;
using solnerex.iap.store;
using cardinal;
using cardinal.data;
using cardinal.src.ui.commands;

public class PackOpeningStoreButton : MonoBehaviour
{
	public void Clicked()
	{
		StartCoroutine( loadStoreModelThenStoreScene() );
	}

	private IEnumerator loadStoreModelThenStoreScene()
	{
		yield return new ShowSpinnerWhileWaitingForAsyncData(
			Finder.FindOrThrow<ProductsProvider>(), 
			Finder.FindOrThrow<IAPStoreFactory>() );
		
		// This line runs only after the spinner wait has finished.
		new ChangeScene(SceneName.PacksStore).Execute();
	}
}
