/*
 * Drives the map node for one player-versus-environment opponent. It turns the node model into
 * animator parameters, colour tints and an avatar material. updateNode applies the model's state,
 * but defers the defeat display while a state change is pending. EntranceFinished later either
 * starts that change or applies the defeat state. A quest boss shows a lock animation until the
 * player first reaches it unlocked and unbeaten. After that a stored preference switches the
 * animation off for good.
 */
using cardinal.preferences;
using solnerex.core;
using solnerex.core.settings.serverSettings.definitions;
using solnerex.u5bundles.bundles;
using solnerex.u5bundles.bundles.caching;
using hydra.enums;
using System;
using UnityEngine;

namespace cardinal.src.adventure.adventureMap
{
	public class ArenaPvENode : ArenaNodeBase
	{
		[SerializeField]
		private Renderer imageRenderer;
		private AdventureNodeColors[] nodeColors;
		private BundleLoader<Material> loader;
		/// <summary>
		/// Animator bool parameter name for the boss lock animation.
		/// </summary>
		protected string bossLockState = "Locked";

		private void Awake()
		{
			// The loader is built with a name pattern for avatar materials; handleLoaderChanged
			// runs when its asset changes.
			loader = new BundleLoader<Material>(new ComponentTracker(this), "{0}_avatar_mat", handleLoaderChanged);
			nodeColors = GetComponentsInChildren<AdventureNodeColors>(includeInactive: true);
		}

		public override void FlyOut(bool isMatch)
		{
			base.Exit(isMatch);
		}

		public override bool IsVictory()
		{
			return animator.GetComponent<ArenaVictoryAnimEvents>().IsVictory;
		}

		protected override void updateNode(AdventureNodeModel nodeModel, bool animated)
		{
			// The lock shows only on a quest boss that is not complete, has no failed attempts and
			// still has the one-time preference set.
			bool showBossLock = false;
			if (nodeModel.Type == AdventureNodeType.QuestBoss)
			{
				showBossLock = model.State != AdventureNodeState.Complete && model.FailCount <= 0 && Prefs.ShowArenaBossLockAnim;
			}
			animator.SetBool(bossLockState, showBossLock);
			// Locked nodes and nodes without colours both fall back to the default tint; only an
			// unlocked node with a colour set is tinted.
			if (model.IsLocked)
			{
				foreach (AdventureNodeColors nodeColor in nodeColors)
				{
					nodeColor.ResetColors();
				}
			}
			else if (nodeModel.Colors == null)
			{
				foreach (AdventureNodeColors nodeColor in nodeColors)
				{
					nodeColor.ResetColors();
				}
			}
			else
			{
				foreach (AdventureNodeColors nodeColor in nodeColors)
				{
					nodeColor.SetColors(nodeModel.Colors);
				}
			}
			// Changing the asset name makes the loader fetch the matching material, which
			// handleLoaderChanged then applies.
			loader.AssetName = nodeModel.Image;
			// While a state change is pending, the defeat counter and state wait for
			// EntranceFinished, which runs beginStateChange instead.
			if (!HasPendingStateChange)
			{
				if (nodeModel.FailCount > 0)
				{
					// The trigger name is built from the fail count, so two fails fire the instant
					// trigger for counter 2.
					animator.SetTrigger(string.Format(defeatCounterInstant, model.FailCount));
				}
				setDefeatState(nodeModel.State == AdventureNodeState.Complete);
			}
		}

		public override void UpdateSelection(bool isSelected)
		{
			base.UpdateSelection(isSelected);
			if (isSelected)
			{
				animator.SetTrigger("Selected");
			}
			else
			{
				animator.ResetTrigger("Selected");
			}
		}

		public override void EntranceFinished()
		{
			bool hasPendingStateChange = HasPendingStateChange;
			// Once the player reaches an unlocked, unfinished boss with fewer than three fails,
			// the preference is cleared. The lock animation then never plays again.
			if (model != null && model.Type == AdventureNodeType.QuestBoss && !model.IsLocked && model.State != AdventureNodeState.Complete && model.FailCount < 3 && Prefs.ShowArenaBossLockAnim)
			{
				Prefs.ShowArenaBossLockAnim.Set(false);
				animator.SetBool(bossLockState, value: false);
			}
			if (hasPendingStateChange)
			{
				beginStateChange();
			}
			else if (model != null)
			{
				if (model.FailCount > 0)
				{
					animator.SetTrigger(string.Format(defeatCounterInstant, model.FailCount));
				}
				setDefeatState(model.State == AdventureNodeState.Complete);
			}
		}

		public override string GetName()
		{
			return "PvE Opponent " + animator.GetInteger("OpponentNum");
		}

		/// <summary>
		/// Puts the avatar material on the node once the loader has it.
		/// </summary>
		private void handleLoaderChanged()
		{
			if (loader.Asset != null)
			{
				imageRenderer.material = loader.Asset;
			}
		}
	}
}
