/*
 * Layout area that lazily creates a GridLayout and copies the serialized gap into it. When
 * selected in the editor, it draws the layout's maximum size as a wire cube.
 */
using solnerex.core.layout;
using solnerex.core.match;
using UnityEngine;

namespace zen.match.pile
{
	public class GridArea : LayoutArea
	{
		[SerializeField]
		private float gap = 0;
		
		[SerializeField]
		private Color gizmoColor = Color.cyan;

		private GridLayout _Layout = null;

		public GridArea(){}

		public float Gap
		{
			get{ return Layout.Gap; }
			set
			{
				// Writes both the layout and the serialized field, so a later applyFieldsToLayout
				// does not undo the change.
				Layout.Gap = value;
				gap = value;
			}

		}

		public void SetCards(IVersionedList<EntityComponent> contents)
		{
			Layout.SetCards(contents);
		}


		public GridLayout Layout
		{
			get
			{
				if (_Layout == null)
				{
					_Layout = new GridLayout();
				}
				return _Layout;
			}
        }

		protected override ILayout layout
		{
			get{ return Layout; }
		}
		
		protected override void applyFieldsToLayout()
		{
			Layout.Gap = gap;
		}
		
		private void OnDrawGizmosSelected()
		{
			applyFieldsToLayout();
			GizmosUtil.DrawWireCube(transform, Layout.MaxSize, gizmoColor);
		}
	}
}
