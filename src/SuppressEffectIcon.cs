/*
 * Shows only the child GameObject whose name equals the current SuppressEffect's enum name and
 * hides all others. Awake gathers the children once and hides them all, because null matches no
 * name. Setting SuppressEffect only marks the component dirty, and the next Update applies it, so
 * several sets in one frame cost one pass.
 */
using UnityEngine;
using hydra.enums;

/// <summary>
/// Sets the active state of child GameObjects to match the SuppressEffect of the component.
/// </summary>
[RequireComponent(typeof(MonoBounds))]
public class SuppressEffectIcon : MonoBehaviour
{
	private bool dirty = false;
	private SuppressEffects _SuppressEffect;
	public SuppressEffects SuppressEffect
	{
		get
		{
			return _SuppressEffect;
		}
		set
		{
			_SuppressEffect = value;
			dirty = true;
		}
	}

	private GameObject[] icons;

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
			update(SuppressEffect);
		}
	}

	private void update(SuppressEffects? status)
	{
		string str = (status != null) ? status.ToString() : null;

		foreach (var g in icons)
		{
			g.SetActive(g.name == str);
		}
	}

	
}
