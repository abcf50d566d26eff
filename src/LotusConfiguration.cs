/*
 * Keeps four render settings (flavor, hint, hierarchy and game-object data) on a visibility
 * configuration. The public constructor creates fresh ones, building the hierarchy data from a
 * parent Transform. The copy constructor takes Show and Transform and clones each non-null
 * setting. AttachComponents then registers the non-null settings in Composition under their own
 * types.
 */
using UnityEngine;

using cardinal.renderer.configData;
using solnerex.core.data.composition;
using src.match.renderManagement.flavoredRenderProvider;


public class LotusConfiguration: solnerex.core.rendererManagement.configData.VisibilityConfiguration
{
	public readonly FlavorConfig flavorConfig;
	public readonly HintConfig hintConfig;
	public readonly HierarchyData hierarchyData;
	public readonly GameObjectConfig gameObjectConfig;

	public LotusConfiguration(Transform parent)
	{
		this.flavorConfig	= new FlavorConfig();
		this.hintConfig		= new HintConfig();	
		this.hierarchyData 	= new HierarchyData(parent);
		this.gameObjectConfig = new GameObjectConfig();
	}
	
	protected LotusConfiguration(LotusConfiguration other)
	{
		this.Show		= other.Show;
		this.Transform	= other.Transform;
		
		// A setting that is null in the source stays null in the copy, so AttachComponents on the
		// copy skips it too.
		if(other.flavorConfig != null)
		{
			this.flavorConfig = (FlavorConfig) other.flavorConfig.Clone();
		}
		if(other.hintConfig != null)
		{
			this.hintConfig = (HintConfig) other.hintConfig.Clone();
		}		
		if(other.hierarchyData != null)
		{
			this.hierarchyData = (HierarchyData) other.hierarchyData.Clone();
		}
		if(other.gameObjectConfig != null)
		{
			this.gameObjectConfig = (GameObjectConfig) other.gameObjectConfig.Clone();
		}
	}
	
	public void AttachComponents()
	{
		if (this.flavorConfig != null)
		{
			this.Composition.Add<FlavorConfig>(this.flavorConfig);
		}
		if (this.hintConfig != null)
		{
			this.Composition.Add<HintConfig>(this.hintConfig);
		}
		if (this.hierarchyData != null)
		{
			this.Composition.Add<HierarchyData>(this.hierarchyData);
		}
		if(this.gameObjectConfig != null)
		{
			this.Composition.Add<GameObjectConfig>(this.gameObjectConfig);
		}
	}
	
	/// <summary>
	/// The result is typed as DataComponent, so callers cast it back, as the copy constructor does
	/// for each setting.
	/// </summary>
	public override DataComponent Clone ()
	{
		return new LotusConfiguration(this);
	}
}
