using UnityEngine;

namespace solnerex.core.layout.itemlist
{
	/// <summary>
	/// Base for Animators that have IListConfiguration components.
	/// <para>This is needed because ItemListAnimator takes a bool to know if it should animate.
	/// This allows choosing to animate via some other logical decision.
	/// </summary>
	[RequireComponent(typeof(ItemList))]
	public abstract class ConfiguredListAnimator : MonoBehaviour
	{
		#region Member variables
		protected bool started;
		#endregion

		#region Properties
		protected ItemList list { get; private set; }
		protected IItemProvider provider { get; private set; }
		protected ILayoutConfiguration configuration { get; private set; }
		protected VisibleArea visibleArea { get; private set; }
		#endregion

		#region MonoBehaviour implementation
		void Awake()
		{
			list = GetComponent<ItemList>();
			provider = GameObjectUtil.GetMonoInterface<IItemProvider>(transform);
			configuration = GameObjectUtil.GetMonoInterface<ILayoutConfiguration>(transform);
			// Without a provider the object is deactivated, so the animator never runs with a null
			// provider.
			if (provider == null)
			{
				Debug.LogError("Animator requires an IItemProvider.");
				gameObject.SetActive(false);
			}
			awake();
		}
		
		protected virtual void awake() {}
		
		void Start()
		{
			started = true;
			start();
		}
		
		protected virtual void start() {}
		
		void OnEnable()
		{
			visibleArea = GetComponent<VisibleArea>();
			if (visibleArea != null)
			{
				// Layout is recomputed whenever the visible area changes, for as long as the
				// component stays enabled.
				visibleArea.OnVisibleAreaChanged += Update;
			}
			// Skipped before Start so the first refresh does not run ahead of start().
			if (started)
			{
				Update();
			}
		}

		void OnDisable()
		{
			if(visibleArea != null)
			{
				visibleArea.OnVisibleAreaChanged -= Update;
			}
			// Cleared so the handler is not removed twice if OnDisable runs again.
			visibleArea = null;
		}
		#endregion
		
		/// <summary>
		/// Updates the animation configuration and triggers the updateAnimation.
		/// </summary>
		public void Update()
		{
			// Configuration is refreshed first so the animation reads the current layout.
			configuration.UpdateLayoutConfiguration();
			updateAnimation();
		}

		/// <summary>
		/// Animates the list based on the current layout configuration.
		/// </summary>
		protected abstract void updateAnimation();
	}
}
