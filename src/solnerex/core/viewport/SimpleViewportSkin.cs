using UnityEngine;

namespace solnerex.core.viewport
{
	/// <summary>
	/// Base of the components that dress the Viewport on their object; subclasses hook into
	/// awake and update.
	/// </summary>
	public class SimpleViewportSkin:MonoBehaviour
	{
		protected Viewport viewport;

		private void Awake()
		{
			awake();
		}

		private void Update()
		{
			update();
		}

		protected virtual void awake()
		{
			viewport = gameObject.GetComponentForced<Viewport>();
		}

		protected virtual void update()
		{
		}
	}
}
