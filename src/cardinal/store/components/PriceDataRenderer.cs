/*
 * Displays a PriceData's DisplayPrice in a Text. It refreshes only when Model is given a
 * different, non-null value.
 */
using cardinal.src.commerce;
using solnerex.core.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.store.components
{
	public class PriceDataRenderer : MonoBehaviour, IView<PriceData>, IGameObject
	{
		[SerializeField]
		private Text price = null;

		private PriceData model;

		public PriceData Model
		{
			get
			{
				return model;
			}
			set
			{
				if (model != value)
				{
					model = value;
					// Assigning null keeps the text that was shown before.
					if (model != null)
					{
						dirtyUpdate();
					}
				}
			}
		}

		private void Awake()
		{
			price.text = string.Empty;
		}

		private void dirtyUpdate()
		{
			price.text = model.DisplayPrice;
		}

		/// <summary>
		/// These explicit implementations expose this component's own GameObject and Transform
		/// through IGameObject.
		/// </summary>
		GameObject IGameObject.gameObject { get { return gameObject; } }

		Transform IGameObject.transform { get { return transform; } }
	}
}
