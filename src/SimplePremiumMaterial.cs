/*
 * Swaps the sibling Renderer's shared material between the basic and premium assets each time the
 * subscribed premium card data reports a change.
 */
using solnerex.core.data.composition;
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class SimplePremiumMaterial : VersionedSubscriber<PremiumCardData>
{
	[SerializeField]
	private Material basicMaterial;

	[SerializeField]
	private Material premiumMaterial;

	private Renderer myrender;

	private void Awake()
	{
		GameObjectUtil.GetComponentOrThrow(this, out myrender);
	}

	protected override void dirtyUpdate()
	{
		// sharedMaterial assigns the asset itself and does not create a per-renderer material
		// copy.
		myrender.sharedMaterial = model.IsPremium ? premiumMaterial : basicMaterial;
	}
}
