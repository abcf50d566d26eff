using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.data;

namespace solnerex.core.ui.ugui
{
	/// <summary>
	/// Component representing a ComboBox with specific Widget behaviours.
	/// </summary>
	public class BasicComboBox : TypedComboBox<string>, IView<string>, IGameObject
	{
		/// <summary>
		/// The text that displays the selected item of the combobox.
		/// </summary>
		[SerializeField]
		private Text SelectedNode;

		/// <summary>
		/// The prefab to use for Node widgets.
		/// </summary>
		[SerializeField]
		private StringComboBoxNode NodePrefab;

		/// <summary>
		/// Returns the base combobox node, set by editor.
		/// </summary>
		/// <value>The combobox node that will be instantiated.</value>
		protected override ComboBoxNode<string> nodePrefab
		{
			get 
			{
				return this.NodePrefab;
			}
		}

		/// <summary>
		/// Returns the view that renders the selected item.
		/// </summary>
		/// <returns>This combobox.</returns>
		protected override IView<string> selectedRenderer
		{
			// The combobox renders the selected value itself, through the explicit
			// IView<string>.Model below.
			get { return this; }
		}

		/// <summary>
		/// The selected value is held only as the label text, so reading it returns whatever
		/// SelectedNode currently shows.
		/// </summary>
		string IView<string>.Model
		{
			get 
			{
				return this.SelectedNode.text;
			}
			set 
			{
				this.SelectedNode.text = value;
			}
		}

		/// <summary>
		/// Explicit IGameObject members forward to this component's own GameObject and Transform.
		/// </summary>
		GameObject IGameObject.gameObject
		{
			get
			{
				return this.gameObject;
			}
		}

		Transform IGameObject.transform
		{
			get
			{
				return this.transform;
			}
		}
	}
	/// <summary>
	/// Base class for one entry in the drop-down. It derives from Selectable so it receives UI
	/// selection events.
	/// </summary>
	public abstract class ComboBoxNode<T> : Selectable
	{
		/// <summary>
		/// Performs any initialization after data has been set.
		/// </summary>
		/// <param name="datum">Newly set data.</param>
		protected abstract void init( T datum );

		/// <summary>
		/// Gets the data stored by a combobox node.
		/// </summary>
		/// <value>The data if any.</value>
		protected T datum { get; private set; }

		/// <summary>
		/// Gets the data stored by a combobox node publically.
		/// </summary>
		/// <value>The data if any.</value>
		public T Data { get { return this.datum; } }

		/// <summary>
		/// Stores the data in this node and populate it.
		/// </summary>
		/// <param name="datum">The data to set.</param>
		public void Init( T datum )
		{
			// datum is assigned before init runs, so subclass init can already read datum or Data.
			this.datum = datum;
			this.init( datum );
		}

		[SerializeField]
		private OnSelected _onSelected = new OnSelected();

		/// <summary>
		/// The event that is fired when the user selects the node.
		/// </summary>
		public OnSelected onSelect { get { return this._onSelected; } }

		/// <summary>
		/// A concrete non-generic subclass lets Unity serialize the event and show it in the
		/// inspector.
		/// </summary>
		[System.Serializable]
		public class OnSelected : UnityEngine.Events.UnityEvent<ComboBoxNode<T>> { }

		/// <summary>
		/// Does any unity specific initialization.
		/// </summary>
		protected virtual void awake()
		{

		}

		/// <summary>
		/// Handles interactions when node is selected.
		/// </summary>
		/// <param name="eventData">Data for the event.</param>
		public override void OnSelect(BaseEventData eventData)
		{
			// The base call runs first so Selectable updates its visual state before listeners
			// receive this node.
			base.OnSelect(eventData);
			this.onSelect.Invoke( this );
		}
	}
}
