/*
 * Plays this component's sound whenever its transform receives a primary-press click.
 */
using UnityEngine;
using solnerex.core.input.click;
using solnerex.core.events;


public class UISliderClick : PlayAudioSound
{
	void Start()
	{
		transform.AddListener<ClickedEvent>(handleClick);
	}

	private void handleClick(ClickedEvent click)
	{
		if (ClickUtil.IsPrimaryPress(click))
		{
			Play();
		}
	}
}
