using UnityEngine;
using System.Collections;
using cardinal.renderer.configData;
using solnerex.core.layout.itemlist;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using solnerex.core;
using solnerex.core.data.composition;
using System.Collections.Generic;
using cardinal.renderer.manager;
using solnerex.core.match;
using System;

[RequireComponent( typeof( SubscriptionProvider ) )]
/// <summary>
/// Renderer used for an item in a list of cards.
/// Subscibes to the item, with redirects desiered to the anchor of that hole.
/// Renders the item at its position, via redirect.
/// </summary>
public class CardItemRenderer : MonoBehaviour, IHydraItemRenderer<IDataComposition>, IRenderRequester {

	//########## CONFIG (set in editor)

	/// <summary>
	/// Used to create the card child, if it has not already been created.
	/// </summary>
	[SerializeField]
	private TriggeredInstantiator instantiator = null;

	/// <summary>
	/// Represents the place the composition should be rendered.
	/// Simply set the composition renderer redirect to target this object.
	/// </summary>
	[SerializeField]
	private GameObject anchor = null;

	/// <summary>
	/// Represents the selected indicator. Can animate or simply be kept active.
	/// </summary>
	[SerializeField]
	private GameObject selectedIndicator = null;

	//########## END

	//######### ENSURE CARD-SPECIFIC REFERENCES

	/// <summary>
	/// The container that holds card-specific settings 
	/// </summary>
	private SubscriptionProvider card = null;
	
	//######## END

	//############# fields

	/// <summary>
	/// Configuration factory.
	/// NOTE: Found on first use; never null once accessed.
	/// </summary>
	private MatchConfiguration _configFactory;
	private IConfigurationFactory configFactory {
		get {
			// Looked up on first access and cached; FindOrThrow throws if no MatchConfiguration
			// exists, so this is only safe to reach while a match is loaded.
			return _configFactory == null ? (_configFactory = solnerex.core.Finder.FindOrThrow<MatchConfiguration>()) : _configFactory;
		}
	}
	
	/// <summary>
	/// Index in a list of such objects. Managed by the item list.
	/// </summary>
	private int _Index = -1;
	
	/// <summary>
	/// Data that this renders.
	/// </summary>
	private IDataComposition _Data;
	
	/// <summary>
	/// Returns the data this wraps.
	/// </summary>
	public IDataComposition Data { 
		set {
			if( _Data!=value ) {
				_Data = value;
				markDirty();
			}
		}
		get {
			return _Data;
		}
	}

	/// <summary>
	/// Returns the data this wraps.
	/// </summary>
	object IListItem.Data { 
		set {
			// A value that is not an IDataComposition becomes null, which stops rendering in
			// Update.
			Data = value as IDataComposition;
		}
		get {
			return Data;
		}
	}
	
	/// <summary>
	/// If selected this is visualized.
	/// </summary>
	private bool Selected { 
		get {
			return _Selected;
		}
	}

	/// <summary>
	/// If selected this is visualized.
	/// </summary>
	bool IListItem.Selected { 
		set {
			if( _Selected != value ) {
				_Selected = value;
				markDirty();
			}
		}
		get {
			return _Selected;
		}
	}
	
	/// <summary>
	/// Index in a list of such objects. Managed by the item list.
	/// </summary>
	int IListItem.Index { 
		set {
			if( _Index!=value ) {
				_Index = value;
				markDirty();
			}
		}
		get {
			return _Index;
		}
	}
	
	/// <summary>
	/// If the card is selected.
	/// </summary>
	private bool _Selected;

	/// <summary>
	/// Flags if the visualization should be changed.
	/// This makes sure to change visualization only once per frame.
	/// </summary>
	private bool dirty = false;
		
	/// <summary>
	/// Animation of the selected indicator.
	/// </summary>
	private Animation selectedAsAnimation = null;

	/// <summary>
	/// Last rendered <see cref="Selected"/> state.
	/// </summary>
	private bool? cachedSelected = null;

	private SubscriptionProvider provider;

	//############ fields

	//########### interface

	/// <summary>
	/// Changes the visualization at the next available time.
	/// </summary>
	private void markDirty() {
		dirty = true;
	}	
	
	//############ interface
	
	//########## framework
	
	/// <summary>
	/// Initializes some member fields.
	/// </summary>
	private void Awake() {
		selectedAsAnimation = selectedIndicator != null ? selectedIndicator.GetComponent<Animation>() : null;
		provider = GetComponent<SubscriptionProvider>();
	}

	/// <summary>
	/// Redirects visualization data to the redirect anchor.
	/// </summary>
	protected virtual void Update ( ) {
		// When Data is null the dirty flag stays set, so the refresh runs once data arrives rather
		// than being lost.
		if( dirty && Data != null ) {
			if( instantiator != null ) {
				if( card == null ) {
					// The card child is created once and then reused for later data changes.
					card = instantiator.Instantiate<SubscriptionProvider>();
				}
				
				card.Data = Data.Composition;
			}
			provider.Data = Data.Composition;
			
			// Cleared before updateSelected, so all changes within one frame cause a single
			// refresh.
			dirty = false;
			
			updateSelected();
		}
	}

	/// <summary>
	/// Checks if <see cref="Selected"/> is dirty.
	/// Updates the <see cref="selectedIndicator"/>.
	/// </summary>
	private void updateSelected() {
		// cachedSelected starts null, so the first refresh always applies the indicator state even
		// when not selected.
		if( cachedSelected != Selected || cachedSelected == null ) {
			cachedSelected = Selected;
			
			if( selectedIndicator != null ) {
				if( selectedAsAnimation != null ) {
					// With an animation the indicator stays active and deselection resets the clip
					// instead of hiding the object.
					selectedIndicator.SetActive( true );
					if( Selected ) {
						AnimationUtil.Play ( selectedAsAnimation, selectedAsAnimation.clip, false );
					}
					else {
						AnimationUtil.Reset ( selectedAsAnimation, selectedAsAnimation.clip, false );
					}
				}
				else {
					selectedIndicator.SetActive ( Selected );
				}
			}
		}
	}

	/// <summary>
	/// Registers with the renderer manager.
	/// </summary>
	private void OnEnable () {
		// Paired with OnDisable so the manager only asks active entries for cards.
		RendererManager.Get().Register ( this );
	}

	/// <summary>
	/// Unregisters from the renderer manager.
	/// </summary>
	private void OnDisable ( ) {
		RendererManager.Get().Unregister ( this );
	}

	/// <summary>
	/// Changes the card visibility.
	/// </summary>
	void IRenderRequester.UpdateCards ( IDictionary<DataComposition, VisibilityConfiguration> cards ) {		
		if( anchor != null ) {
			// Only EntityComponent data is drawn by the manager; any other composition type gets
			// no detailed card here.
			var component = Data as solnerex.core.match.EntityComponent;
			if( component != null ) {
				VisibilityConfiguration configuration;
				// Another requester may already have an entry for this component; it is reused and
				// its settings below are overwritten.
				if( !cards.TryGetValue ( component, out configuration ) ) {
					configuration = configFactory.GetConfiguration ();
					cards.Add ( component, configuration );
				}
				
				configuration.Show = true;
				// Places the detailed card at the anchor's world position so it lines up with this
				// list slot.
				configuration.Transform = new GlobalTransform( anchor.transform );
				var mode = configuration.GetOne<ModeData> ();
				mode.Mode = ModeData.DisplayMode.Detailed;
				mode.IsReveal = true;
				configuration.GetOne<HintConfig> ().Hintable = true;
				configuration.GetOne<HierarchyData> ().Parent = transform;
			}
		}
	}

	/// <summary>
	/// Render layer of the cards.
	/// </summary>
	int IRenderRequester.Layer {
		get {	
			return 144;
		}
	}
		
	//########## framework
}
