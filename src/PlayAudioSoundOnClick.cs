/*
 * Plays the inherited sound when a ClickedEvent reaches this transform. By default it plays only
 * on a primary press; turning onPrimaryPressOnly off accepts any click.
 */
using UnityEngine;
using solnerex.core.audio;
using solnerex.core.input;
using solnerex.core.input.click;
using solnerex.core.events;

public class PlayAudioSoundOnClick : PlayAudioSound {

	void Start() {
		this.transform.AddListener<ClickedEvent>(this.handleClick);
	}

	[SerializeField]
	bool onPrimaryPressOnly = true;

	void handleClick( ClickedEvent click ) {
		if( !this.onPrimaryPressOnly || ClickUtil.IsPrimaryPress( click ) ) {
			this.Play();
		}
	}

}
