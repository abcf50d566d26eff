/*
 * Registers this transform with the nearest ancestor HUD while enabled, so the HUD can pin it to
 * the corner or edge given by Anchor. When LockToHUD is false, the element stays registered but
 * the HUD does not move it.
 */
using UnityEngine;

public class HUDElement : MonoBehaviour, IGameObject
{
	public TextAnchor Anchor;

	[SerializeField]
	[HideInInspector]
	private bool _locked = true;
	[ExposeProperty]
	public bool LockToHUD
	{
		get
		{
			return _locked;
		}

		set
		{
			_locked = value;
		}
	}

	private HUD GetHud()
	{
		return GameObjectUtil.GetComponentOnAncestor<HUD>(transform);
	}

	private void Start()
	{
		// Registering twice is harmless because the HUD keeps its elements in a set.
		OnEnable();
	}

	private void OnEnable()
	{
		HUD hud = GetHud();
		if (hud != null)
		{
			hud.AddElement(this);
		}
	}

	private void OnDisable()
	{
		HUD hud = GetHud();
		if (hud != null)
		{
			hud.RemoveElement(this);
		}
	}

	GameObject IGameObject.gameObject
	{
		get
		{
			return base.gameObject;
		}
	}

	Transform IGameObject.transform
	{
		get
		{
			return base.transform;
		}
	}
}
