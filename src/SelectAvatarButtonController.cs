/*
 * Sends the chosen avatar to the session when the button is clicked, and marks the selection
 * complete once the session reports AvatarSelected. The button stays disabled until the model
 * holds an avatar.
 */
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using solnerex.core.session;
using solnerex.core.appsflyer;
using cardinal.src.profile.messages.incoming;
using cardinal.src.profile.messages.outgoing;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using hydra.attributes;
using hydra.enums;

class SelectAvatarButtonController : VersionedSubscriber<SelectedAvatarData> {

    private Button button;
    private SessionProvider session;

    protected override void start () {
        base.start ();
        this.button = GameObjectUtil.GetComponentOrThrow<Button>(this.gameObject);
        button.onClick.AddListener (this.Clicked);
        // The button starts disabled; dirtyUpdate enables it only while model.Avatar is non-null.
        this.button.interactable = false;
	}

	protected override void dirtyUpdate () {
		this.button.interactable = this.model.Avatar != null;
	}

    private void Clicked() {
        this.session = Finder.FindOrThrow<SessionProvider>();
        session.AddListener<AvatarSelected>(avatarSelected);
        
        Finder.FindOrThrow<SessionProvider>().Write(new SelectAvatar(this.model.Avatar.ArchetypeID));
        
        // The analytics event is sent after the request and inside try/catch, so a missing
        // archetype or race attribute only logs an exception and the selection already written
        // still goes through.
        try {
            var dict = new Dictionary<String, String> ();
            var archetypeComponent = Finder.FindOrThrow<Archetypes>().All[this.model.Avatar.ArchetypeID];
            dict.Add("af_param_1",archetypeComponent.ArchetypeID.ToString());
            dict.Add("af_param_2",archetypeComponent.GetAttribute(HydraAttributes.PlayerRace).Value.ToString());
            AppsFlyer.trackRichEvent ("solnerex_race_selection", dict);
        }catch(System.Exception e) {
            Debug.LogException(e);
        }
    }

    private void avatarSelected() {
        // The listener is removed on the first reply, so this handler runs once per registration.
        session.RemoveListener<AvatarSelected>(avatarSelected);
        this.model.Completed = true;
	}
}
