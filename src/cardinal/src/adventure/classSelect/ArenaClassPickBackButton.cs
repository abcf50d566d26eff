/*
 * Wires the required Button so that a click first turns off the class colliders on the
 * ArenaClassSelector, then runs a scene change back to the main menu.
 */
using UnityEngine;
using solnerex.core;
using solnerex.core.commands;
using UnityEngine.UI;

namespace cardinal.src.adventure.classSelect
{
	[RequireComponent(typeof(Button))]
    public class ArenaClassPickBackButton : MonoBehaviour
    {
        
        private Button button;
        
        private void Start()
        {
            button = GetComponent<Button>();
            button.onClick.AddListener(backSelected);
        }

        private void backSelected()
        {
            Finder.TryFind<ArenaClassSelector>().SetClassColliderStatuses(false);
            CommandUtil.Execute(new ChangeScene(SceneName.MainMenu, null, false, true));
        }
    }
}
