using UnityEngine;
using hydra.enums;

/// <summary>
/// Sets the active state of child GameObjects to match the Status of the component.
/// </summary>
[RequireComponent(typeof(MonoBounds))]
public class StatusIcon : MonoBehaviour
{
	private bool dirty = false;
	private Statuses _Status;
	public Statuses Status
	{
		get
		{
			return _Status;
		}
		set
		{
			_Status = value;
			dirty = true;
		}
	}

	private GameObject[] icons;

	/// <summary>
	/// Every child is an icon; update(null) hides them all, since no name equals null.
	/// </summary>
	void  Awake()
	{
		icons = new GameObject[transform.childCount];
		int i = 0;
		foreach (Transform child in transform)
		{
			icons[i] = child.gameObject;
			++i;
		}
		update(null);
	}

	void Update()
	{
		if (dirty)
		{
			dirty = false;
			update(Status);
		}
	}

	/// <summary>
	/// The icon whose GameObject name equals the enum name is shown, so child names must match the
	/// Statuses names exactly.
	/// </summary>
	private void update(Statuses? status)
	{
		string str = (status != null) ? status.ToString() : null;

		foreach (var g in icons)
		{
			g.SetActive(g.name == str);
		}
	}

	
}
