/*
 * Copies the Desctription text of a DescriptionData model into the Text on the same object
 * whenever the model changes.
 */
namespace cardinal.ui {

	using UnityEngine;
	using UnityEngine.UI;

	using cardinal.data;


	[RequireComponent(typeof(Text))]
	public class DescriptionDataRenderer
		: Subscriber<DescriptionData>
	{
		private Text textComponent;

		protected override void start () {
			textComponent = GetComponent<Text> ();
		}

		protected override void modelChanged() {
			textComponent.text = model.Desctription;
		}
	}

}
