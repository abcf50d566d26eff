/*
 * Copies the product's description into the attached Text each time the model changes.
 */
using cardinal.src.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.ui
{
	[RequireComponent(typeof (Text))]
	internal class ProductDescriptionRenderer : Subscriber<HydraProductData>
	{
		protected override void modelChanged()
		{
			GetComponent<Text>().text = Model.Description;
		}
	}
}
