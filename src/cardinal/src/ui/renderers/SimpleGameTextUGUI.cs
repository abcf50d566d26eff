/*
 * Writes the model's game text into the attached Text component whenever the model changes.
 */
using solnerex.core.ui;
using UnityEngine.UI;
using UnityEngine;

namespace cardinal.src.ui.renderers
{
	[RequireComponent(typeof(Text))]
	public class SimpleGameTextUGUI : Subscriber<CardGameText>
	{	
		protected override void modelChanged()
		{
		    GetComponent<Text>().text = model.GameText;
		}
	}
}
