/*
 * Builds the guild display models from a fixed dictionary that gives each of three guild names
 * zero points. It wraps that dictionary in one AccountGuildData and hands the same instance to the
 * fighter, mage and thief renderers each time dirtyUpdate runs.
 */
using UnityEngine;
using System.Collections.Generic;
using hydra.attributes;
using cardinal.dailyGoals;
using cardinal.src.profile.data;

class ProfileGuildProgressRenderer : VersionedSubscriber<ProfileData> {
	[SerializeField]
	ProfileGuildRenderer fighter = null;
	[SerializeField]
	ProfileGuildRenderer mage = null;
	[SerializeField]
	ProfileGuildRenderer thief = null;

	protected override void dirtyUpdate() {
		this.updateGuilds();
	}

	private void updateGuilds() {
		Dictionary<string, int> guildProgressDict = new Dictionary<string, int> {
            { "Fighters", 0},
            { "Mages", 0},
            { "Theives", 0}
        };

		var fightersProgDict = hydra.attributes.HydraAttributes.GuildPointsMap.Factory(guildProgressDict);
		var guildData = new AccountGuildData(fightersProgDict);

		this.fighter.Model = new FighterGuildData(guildData);
		this.mage.Model = new MageGuildData(guildData);
		this.thief.Model = new ThiefGuildData(guildData);
	}
}
