/*
 * Turns an unlock reward into a displayable grant record. The constructor compares the reward's
 * attribute name against nine known attribute keys. On a match it picks a localization key for the
 * description and the matching UnlockType value. Every case shares the same title key. An
 * attribute name that matches none of the keys throws ArgumentException, so each new unlock
 * attribute needs its own branch here before it can be granted.
 */
using cardinal.src.match.commands.rewards;
using cardinal.src.products;
using solnerex.core.localization;
using hydra.attributes;
using System;

public class UnlockGranted : RewardGranted
{
	public readonly LocalizedString Title;
	public readonly LocalizedString Description;
	public readonly UnlockType Unlock;

	public UnlockGranted(UnlockReward unlock)
	{
		// The title is set before the branch chain, so it is the same for every unlock kind.
		Title = "feature.unlockReward.title";
		// Comparisons run in order and stop at the first match. For example, a name equal to
		// BattleUnlock's key yields the battle description key and UnlockType.Battle.
		if(unlock.AttributeName == HydraAttributes.LandingFullUnlock.Key) { Description = "feature.unlockReward.description.landing"; Unlock = UnlockType.Landing; }
		else if(unlock.AttributeName == HydraAttributes.BattleUnlock.Key) { Description = "feature.unlockReward.description.battle"; Unlock =  UnlockType.Battle; }
		else if(unlock.AttributeName == HydraAttributes.QuestUnlock.Key) { Description = "feature.unlockReward.description.quest"; Unlock = UnlockType.Quest; }
		else if(unlock.AttributeName == HydraAttributes.SoloArenaUnlock.Key) { Description = "feature.unlockReward.description.soloArena"; Unlock = UnlockType.SoloArena; }
		else if(unlock.AttributeName == HydraAttributes.VersusArenaUnlock.Key) { Description = "feature.unlockReward.description.versusArena"; Unlock = UnlockType.VersusArena; }
		else if(unlock.AttributeName == HydraAttributes.GlossaryUnlocked.Key) { Description = "feature.unlockReward.description.glossary"; Unlock = UnlockType.Glossary; }
		else if(unlock.AttributeName == HydraAttributes.TitleUnlocked.Key) { Description = "feature.unlockReward.description.titleunlock"; Unlock = UnlockType.Title; }
		else if(unlock.AttributeName == HydraAttributes.AIAdeptUnlock.Key) { Description = "feature.unlockReward.description.aiadeptunlock"; Unlock = UnlockType.AIAdept; }
		else if(unlock.AttributeName == HydraAttributes.AIExpertUnlock.Key) { Description = "feature.unlockReward.description.aiexpertunlock"; Unlock = UnlockType.AIExpert; }
		else { throw new ArgumentException("Unexpected Unlock Type: " + unlock.AttributeName); }
	}
}
