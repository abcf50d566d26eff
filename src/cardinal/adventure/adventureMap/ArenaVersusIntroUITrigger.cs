/*
 * Forwards each call of its public method to the listeners of an inspector-wired UnityEvent.
 */
using UnityEngine;

namespace cardinal.adventure.adventureMap {
public class ArenaVersusIntroUITrigger : MonoBehaviour {

	[SerializeField]
	private UnityEngine.Events.UnityEvent onTrigger = new UnityEngine.Events.UnityEvent();
	
	public void TriggerVersusIntroUI() {
		onTrigger.Invoke();
	}
}

}
