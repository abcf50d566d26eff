/*
 * Turns the enabled flag of every Renderer and Collider under a GameObject on or off. The
 * component applies its serialized Show flag in Awake and again whenever Show is set. The static
 * helpers apply the same toggle to any GameObject without needing this component.
 */
using UnityEngine;
using Object=UnityEngine.Object;

/// <summary>
/// Transiently hides all Renderers and Colliders on this gameObject and all children gameObjects.
/// </summary>
public class AllRenderersHideable : MonoBehaviour, IHideable, IGameObject
{
	[SerializeField, HideInInspector]
	private bool _show = true;
	
	[ExposeProperty]
	public virtual bool Show { get { return _show; } set { _show = value; UpdateDisplay(); } }
	
	protected virtual void Awake()
	{
		UpdateDisplay();
	}
	
	protected virtual void UpdateDisplay()
	{
		if (gameObject != null)
			ShowOrHide(gameObject, Show);
	}
	
	public static void ShowAllRenderers(GameObject gameObject)
	{
		ShowOrHide(gameObject, true);
	}
	
	public static void HideAllRenderers(GameObject gameObject)
	{
		ShowOrHide(gameObject, false);
	}
	
	private static void ShowOrHide(GameObject gameObject, bool Show)
	{
		// Passing true includes inactive descendants. Components that are neither Renderer nor
		// Collider are left untouched.
		foreach (var renderer in gameObject.GetComponentsInChildren<Component>(true))
		{
			if (renderer is Renderer)
				((Renderer)renderer).enabled = Show;
			else if (renderer is Collider)
				((Collider)renderer).enabled = Show;
		}
	}
	
	GameObject IGameObject.gameObject { get { return gameObject; } }
	Transform IGameObject.transform { get { return transform; } }
}
