/*
 * One toggle in a list of legal documents, bound to the document at Index. Turning the toggle on
 * selects that document in the model. Each update relabels the button when Index changes, leaving
 * the label empty for an index outside the list, and sets the toggle to match the model's
 * selection.
 */
using cardinal.src.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.login.legaldocs
{
	public class LegalDocButton : Subscriber<LegalDocsData>
	{
		[SerializeField]
		private Text label;

		[SerializeField]
		private Toggle toggle;

		[HideInInspector]
		public int Index;

		private int? cachedIndex = null;

		private void handleToggleChange(bool isOn)
		{
			if (isOn && model != null)
			{
				model.SelectedIndex = Index;
			}
		}

		private void Awake()
		{
			toggle.onValueChanged.AddListener(handleToggleChange);
		}

		protected override void update()
		{
			base.update();
			if(model != null)
			{
				if (cachedIndex != Index || cachedIndex == null)
				{
					cachedIndex = Index;
					if (Index < 0 || Index > model.List.Count - 1)
					{
						label.text = string.Empty;
					}
					else
					{
						// The label comes from a localization key built from the document type.
						label.text = L.LT(string.Format("legalDocs.{0}.name", model.List[Index].docType));
					}
				}
				toggle.isOn = (model.SelectedIndex == Index && model.SelectedIndex != null);
			}
		}
	}
}
