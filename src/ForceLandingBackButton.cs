using cardinal;
using cardinal.ui;
using UnityEngine;

/// <summary>
/// Unity event driven script to create the back button in the campaign menus and always return to the MainMenu.
/// </summary>
public class ForceLandingBackButton : MonoBehaviour
{
	private void Start()
	{
		var backButtonPrefabParent = GameObjectUtil.GetMonoInterfaceOrThrow<solnerex.core.util.instantiation.ITriggeredInstantiator>(gameObject);
		// Creates the back button, then overrides its destination so it always leads to the main
		// menu.
		var decoratedButton = backButtonPrefabParent.Instantiate();
	
		decoratedButton.GetComponentInChildren<BackButton>().ManualDestination = SceneName.MainMenu;
	}
}
