/*
 * Tracks keyboard focus among registered IFocusable objects, which are kept in a list sorted by
 * position from top to bottom and then left to right. In Update, Tab and Shift-Tab cycle through
 * that list and Escape clears focus. A mouse button event clears focus unless an object in
 * MouseManager.VisualHierarchy has an IFocusable component. Every focus change goes through the
 * private currentFocus setter, which clears the old holder, sets the new one and switches IME
 * composition. RequestFocus accepts only objects that were first passed to RegisterFocusable.
 */
using UnityEngine;
using System.Collections.Generic;
using solnerex.core.events;
using System;

public class FocusManager : MonoBehaviour, IGameManager
{
	#region state
	IFocusable _currentFocus;
	
	List<IFocusable> focusList = new List<IFocusable>();
	#endregion

	#region common access
	public static FocusManager Instance { get { return GameManagers.GetMgr<FocusManager>(); } }
	#endregion

	#region MonoBehaviour
	
	protected void Awake()
	{
	}
	
	protected void Start()
	{
		MouseManager.Instance.AddListener<MouseManager.MouseButtonEvent>(handleMouseButton);
	}
	
	void Update()
	{
		if (UnityEngine.Input.GetKeyUp(KeyCode.Tab))
		{
			if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
				SetPreviousFocus();
			else
				SetNextFocus();
		}
	    else if (Input.GetKeyUp(KeyCode.Escape))
	    {
	        currentFocus = null;
	    }
	}
	#endregion
	
	#region public interface
	
	/// <summary>
	/// Traverses to the next focusable object from like a Tab.
	/// </summary>
	public void SetNextFocus()
	{
		// With nothing focused, Tab starts at the first entry, and an empty list leaves focus
		// unset.
		if (!currentFocus.Exists())
		{
			if (focusList.Count > 0)
				currentFocus = focusList[0];
			return;
		}
		
		// FindIndex returns -1 when the current focus is not in the list, so the increment lands
		// on 0. With three entries and focus at index 2, the index becomes 3 and wraps to 0.
		int index = focusList.FindIndex(
			focus => (focus == currentFocus));
		if (++index >= focusList.Count)
			index = 0;
		currentFocus = focusList[index];
	}
	
	/// <summary>
	/// Traverses to the previous focusable object from like a Shift-Tab.
	/// </summary>
	public void SetPreviousFocus()
	{
		if (!currentFocus.Exists())
		{
			if (focusList.Count > 0)
				currentFocus = focusList[focusList.Count - 1];
			return;
		}
		
		int index = focusList.FindIndex(
			focus => (focus == currentFocus));
		// Wraps from the first entry to the last. A focus that is not found gives -1, which
		// becomes -2 and also wraps to the last entry.
		if (--index < 0)
			index = focusList.Count - 1;
		currentFocus = focusList[index];
	}
	
	public void RequestFocus(IFocusable newFocus)
	{
		// Unregistered objects are ignored.
		if (focusList.Contains(newFocus))
			currentFocus = newFocus;
	}
	
	public void RemoveFocus()
	{
		currentFocus = null;
	}
	
	public void RegisterFocusable(IFocusable focusable)
	{
		if (!focusList.Contains(focusable))
		{
			focusList.Add(focusable);
			// Sorting happens only when an object is added, so the Tab order reflects positions at
			// registration time.
			focusList.Sort(sortFocus);
		}
	}
	
	public void UnregisterFocusable(IFocusable focusable)
	{
		if (focusList.Contains(focusable))
		{
			focusList.Remove(focusable);
			// Clearing through the setter also calls ClearFocus on the object being removed.
			if (focusable == currentFocus)
				currentFocus = null;
		}
	}
	#endregion
	
	#region private helper methods

	IFocusable currentFocus
	{
		get { return _currentFocus; }
		set
		{
			// The old holder is cleared before the new value is stored, so assigning the same
			// object again calls ClearFocus and then SetFocus on it.
			if (_currentFocus.Exists())
			{
				_currentFocus.ClearFocus();
			}
			_currentFocus = value;
			if (_currentFocus.Exists())
			{
				UnityEngine.Input.imeCompositionMode = IMECompositionMode.On;
				_currentFocus.SetFocus();
			}
			else
			{
				UnityEngine.Input.imeCompositionMode = IMECompositionMode.Off;
			}
		}
	}
	
	public bool CurrentlyFocused {
		get {
			return currentFocus.Exists();
		}
	}

	/// <summary>
	/// Higher y sorts first, and a y tie within Mathf.Approximately falls back to smaller x first.
	/// For example, (0,5) comes before (3,2), and (1,2) comes before (3,2).
	/// </summary>
	public int sortFocus(IFocusable lhs, IFocusable rhs)
	{
		if(Mathf.Approximately(lhs.position.y, rhs.position.y))
		{
			if(Mathf.Approximately(lhs.position.x, rhs.position.x))
				return 0;
			else if(lhs.position.x < rhs.position.x)
				return -1;
			else
				return 1;
		}
		else if(lhs.position.y > rhs.position.y)
			return -1;
		else
			return 1;
	}

	void handleMouseButton()
	{
		// Focus is dropped unless some object in the visual hierarchy carries an IFocusable; the
		// scan runs only when something is focused.
		bool allowFocusLoss = true;

		if (currentFocus.Exists())
		{
			var visualsDown = MouseManager.VisualHierarchy;

			foreach (var visual in visualsDown)
			{
				foreach (var component in visual.GetComponents<MonoBehaviour>())
				{
					if (component is IFocusable)
					{
						allowFocusLoss = false;
						break;
					}
				}
				if (!allowFocusLoss) break;
			}
		}

		if (allowFocusLoss)
			RemoveFocus();
	}
	#endregion
}
