/*
 * Base MonoBehaviour for focusable objects. It registers with FocusManager on Start, requests
 * focus there when FocusOnStart is set, and unregisters on destroy unless the application is
 * quitting. FocusManager drives HasFocus through the explicit IFocusable methods, and every
 * assignment dispatches a FocusChange event.
 */
using solnerex.core.events;
using UnityEngine;
using solnerex.core.client;

public abstract class MonoFocusable : MonoBehaviour, IFocusable, IDWDElement, IApplicationQuitHandler, IGameObject
{
	#region IFocusable implementation
	
	/// <seealso cref="IFocusable.SetFocus"/>
	void IFocusable.SetFocus()
	{
		HasFocus = true;
	}
	
	/// <seealso cref="IFocusable.ClearFocus"/>
	void IFocusable.ClearFocus()
	{
		HasFocus = false;
	}
	#endregion

	#region state
	public class FocusChange : SOLNEREXEvent {}
	bool hasFocus;
	public virtual bool HasFocus {
		get { return hasFocus; }
		protected set {
			hasFocus = value;
			// The event fires even when the value is unchanged.
			this.DispatchEvent(new FocusChange());
		}
	}
	#endregion

	FocusManager _focusManager;
	protected FocusManager focusManager {
		get {
			// The manager is looked up once and cached; Unity's null check fetches it again if the
			// cached manager object was destroyed.
			if (_focusManager == null)
				_focusManager = GameManagers.GetMgr<FocusManager>();
			return _focusManager;
		}
	}

	[SerializeField][HideInInspector] bool _focusOnStart;

	#region MonoBehaviour
	
	protected virtual void Start()
	{
		// Registration has to come first because RequestFocus ignores unregistered objects.
		focusManager.RegisterFocusable(this);
		
		if (FocusOnStart) {
			focusManager.RequestFocus (this);
		}
	}
	
	protected virtual void OnDestroy()
	{
		// HandleApplicationQuit sets this flag, so teardown during quit makes no call into
		// FocusManager.
		if (!applicationQuitting)
			focusManager.UnregisterFocusable(this);
	}
	#endregion
	
	#region IFocusable properties
	public Vector3 position {
		get { return transform.position; }
	}
	public abstract Vector3 Size { get; set; }
	#endregion

	[ExposeProperty]
	public bool FocusOnStart
	{
		get { return _focusOnStart; }
		set
		{
			if(FocusOnStart != value)
				_focusOnStart = value;
		}
	}

	protected bool applicationQuitting { get; private set; }
	void IApplicationQuitHandler.HandleApplicationQuit()
	{
		applicationQuitting = true;
	}

	GameObject IGameObject.gameObject {
		get {
			return gameObject;
		}
	}

	Transform IGameObject.transform {
		get {
			return transform;
		}
	}
}
