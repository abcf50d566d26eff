/*
 * Renders one hanger model. reset hides every optional part, and dirtyUpdate turns back on only
 * what the current model needs: the description text, an image or a padding object, an instance
 * count and a debuff tint. It then marks its own content and its parent list for layout rebuild.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.ui.moz
{
	public class MozHangerRender : VersionedView<IMozHangerModel>, IGameObject
	{
		private void Awake()
		{
			// Starts with everything hidden until a model arrives.
			reset();
		}
				
		protected override void dirtyUpdate()
		{
			reset();
			description.gameObject.SetActive(true);
			string d = Model.Description;
			string t = Model.Title;
			// Description must be non-null. An empty description shows the title alone; otherwise
			// both go through the localized "hanger.titleAndDescriptionFormat" pattern.
			if (d.Length > 0)
			{
				description.text = L.LT("hanger.titleAndDescriptionFormat", t, d);
			}
			else
			{
				description.text = t;
			}

			if (Model is cardinal.src.match.moz.IMozHangerWithImageModel)
			{
				// Models that carry an image show the tile image; all others show the padding
				// object in its place.
				tileImageProvider.gameObject.SetActive(true);
				cardinal.src.match.moz.IMozHangerWithImageModel h = (cardinal.src.match.moz.IMozHangerWithImageModel)Model;
				tileImageProvider.Data = h.DisplayData;
			}
			else
			{
				paddingObject.SetActive(true);
			}
			
			// Example: an InstanceCount of 3 shows the background and the text "x3"; a count of 1
			// or less leaves both hidden.
			if (Model.InstanceCount > 1)
			{
				instanceBG.SetActive(true);
				count.gameObject.SetActive(true);
				count.text = string.Format("x{0}", Model.InstanceCount);
			}
			if (Model is cardinal.src.match.moz.BuffDebuffEffectHangerModel)
			{
				cardinal.src.match.moz.BuffDebuffEffectHangerModel b = (cardinal.src.match.moz.BuffDebuffEffectHangerModel)Model;
				if (b.IsDebuff)
				{
					// reset does not touch frame.color, so once this tint is applied to an
					// instance it stays applied.
					frame.color = debuffTint;
				}
			}
			LayoutRebuilder.MarkLayoutForRebuild(contentGroup);
			// The parent must be a RectTransform; it is rebuilt because this item's size may have
			// changed.
			LayoutRebuilder.MarkLayoutForRebuild((RectTransform)transform.parent);
		}
		
		private void reset()
		{
			count.gameObject.SetActive(false);
			description.gameObject.SetActive(false);
			tileImageProvider.gameObject.SetActive(false);
			paddingObject.SetActive(false);
			instanceBG.SetActive(false);
		}
		
		protected override void modelChanged()
		{
			base.modelChanged();
			// Runs Update straight after the base model-change handling.
			Update();
		}

		GameObject IGameObject.gameObject {
			get {
				// Both IGameObject members forward to the component's own gameObject and
				// transform.
				return base.gameObject;
			}
		}

		Transform IGameObject.transform {
			get {
				return base.transform;
			}
		}

		[SerializeField] private Text description;
		[SerializeField] private Text count;
		[SerializeField] private GameObject paddingObject;
		[SerializeField] private GameObject instanceBG;
		[SerializeField] private SubscriptionProvider tileImageProvider;
		[SerializeField] private Image frame;
		[SerializeField] private RectTransform contentGroup;
		
		/// <summary>
		/// Tint applied to the frame for debuff hangers.
		/// </summary>
		[SerializeField] private Color debuffTint = new Color(0.7f, 0.16f, 0.0f);
	}
}
