/*
 * Loads all per-session data and asset bundles after login, reports a combined progress value, and
 * fails when loading stalls or bundles fail. execute first tags analytics and crash reporting with
 * the account, then runs the data load and the bundle preload in parallel. It polls both each
 * frame to update percent and watch for a stall. When everything succeeds, it fills in
 * crash-report user details and attaches reward components to achievements.
 */
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.attributes;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.data.@async;
using solnerex.u5bundles.bundles;
using solnerex.core.localization.service;
using UnityEngine;
using solnerex.core.progression;
using cardinal.src.dailyGoals;
using solnerex.iap.store;
using hydra.commerce;
using cardinal.data;
using cardinal.src.rewards.data;
using cardinal.src.stories;
using solnerex.core.switchboard;
using cardinal.src.data.async;
using cardinal.src.crossMarketing;
using solnerex.core.notifications;
using solnerex.core.timers;
using solnerex.core.collection;
using solnerex.core.archetypes;
using cardinal.src.commerce;
using solnerex.core.deck;
using System;
using solnerex.core.achievements;
using solnerex.core.data.providers;
using solnerex.core.account;
using solnerex.core.products;
using solnerex.core.commerce;
using solnerex.core.hockeyapp;
using solnerex.core.cheats;
using solnerex.core.asynctournament;
using solnerex.core.commerce.singles;
using cardinal.src.personalProgression.data;

namespace cardinal.src.foyer.commands
{
	public class InitializeSessionData : Command, IHasProgress, IFailable
	{
		/// <summary>
		/// Status code set when the data load makes no progress for SESSION_DATA_TIMEOUT seconds.
		/// </summary>
		public const int TIMEOUT_ERROR_CODE = 1410100;

		private bool debugLogging = false;

		// Used when LoadedProgress returns a bad value because shenanigans.
		private const float THE_BLEY_CONSTANT = 0.5f;

		private ErrorInfo status;

		private float percent;

		/// <summary>
		/// Share of the progress bar given to bundles; the data load gets the remaining two thirds.
		/// </summary>
		private const float PERCENT_BUNDLES_WEIGHT = 1f / 3f;
		private const float SESSION_DATA_TIMEOUT = 30f;

		public InitializeSessionData() :
			base()
		{
		}

		/// <summary>
		/// Half-second pause, yielded once before any loading starts.
		/// </summary>
		private YieldInstruction theBleyManeuver()
		{
			return new WaitForSeconds(THE_BLEY_CONSTANT);
		}

		public ErrorInfo Status()
		{
			return status;
		}

		public float GetPercent()
		{
			return percent;
		}

		protected override IEnumerator execute()
		{
			// Failures in the analytics calls are logged and swallowed, so they do not stop
			// session loading.
			try
			{
				AccountProvider provider = Finder.FindOrThrow<AccountProvider>();
				solnerex.core.appsflyer.AppsFlyer.setCustomerUserID(provider.Account.AccountID.ToString());
				Dictionary<string, string> evtData = new Dictionary<string, string>();
				evtData.Add("af_customer_user_id", provider.Account.AccountID.ToString());
				solnerex.core.appsflyer.AppsFlyer.trackRichEvent("af_login", evtData);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}

			cardinal.util.HockeyUtil.SetUserInfo();

			yield return theBleyManeuver();

			var achievements = Finder.FindOrThrow<Achievements>();

			var bundlesCommand = new PreloadBundles(new cardinal.assetBundles.CardinalBundleConfig());
			var data = new LoadAsyncDataWithLogging(5f,
				Finder.FindOrThrow<Collection>(),
				Finder.FindOrThrow<Archetypes>(),
				Finder.FindOrThrow<Decks>(),
				achievements,
				Finder.FindOrThrow<Scenarios>(),
				Finder.FindOrThrow<Timers>(),
				Finder.FindOrThrow<AccountProvider>(),
				AdventureProvider.Find(),
				WalletProvider.Find(),
				SinglesCommerceProvider.Find(),
				Finder.FindOrThrow<cardinal.src.ranked.RankProvider>(),
				Finder.FindOrThrow<FeatureSwitchboard>(),
				Finder.FindOrThrow<LevelPerkScheduleProvider>(),
				Finder.FindOrThrow<LocalizationProvider>(),
				Finder.FindOrThrow<QuestProvider>(),
				Finder.FindOrThrow<Notifications>(),
				Finder.FindOrThrow<CurrencyCapProvider>(),
				Finder.FindOrThrow<SinglesProvider>(),
				Finder.FindOrThrow<ProductsProvider>(),
				Finder.FindOrThrow<IAPStoreFactory>(),
				Finder.FindOrThrow<Stories>(),
				Finder.FindOrThrow<PromoCodesProvider>(),
				Finder.FindOrThrow<AsyncTournamentsProvider>());

			// WithInterrupt lets the loop below stop both children at once on a stall or a bundle
			// failure.
			var dataCommand = new ExecuteParallel(new Command[] { data, bundlesCommand }).WithInterrupt();

			var startTime = Time.unscaledTime;
			int? previous = null;
			dataCommand.Execute();

			AllCheatDefinitions cheatDefinitions;
			if (Finder.TryFind(out cheatDefinitions))
			{
				cheatDefinitions.Request();
			}

			// With the 1/3 weight, bundles at 60% and data at 30% give percent = 0.2 + 0.2 = 0.4.
			var bundlesWeight = Mathf.Clamp01(PERCENT_BUNDLES_WEIGHT);
			var dataWeight = 1f - bundlesWeight;

			while (!dataCommand.Completed)
			{
				yield return null;
				// The timeout measures time without progress, not total time: startTime is reset
				// below whenever data.Remaining changes, so the load fails only after 30 s with
				// the same Remaining count. After Interrupt the loop keeps polling until the
				// parallel command reports completion.
				if (!data.Completed && Time.unscaledTime > startTime + SESSION_DATA_TIMEOUT)
				{
					this.status = (ErrorInfo)TIMEOUT_ERROR_CODE;
					dataCommand.Interrupt();
					continue;
				}

				if (bundlesCommand.Completed)
				{
					if (bundlesCommand.Status().Failed)
					{
						// A bundle failure overwrites status and interrupts the data load as well.
						this.status = bundlesCommand.Status();
						dataCommand.Interrupt();
						continue;
					}
				}
				if (debugLogging)
				{
					if (previous != null && (int)previous < data.Remaining)
					{
						Debug.LogWarning("Progress bar moving backwards! Going from " + previous + " to " + data.Remaining);
					}
				}

				percent = Mathf.Clamp01(bundlesWeight * bundlesCommand.GetPercent() + dataWeight * data.GetPercent());
				// previous starts null, so the first pass always records Remaining and restarts
				// the timer.
				if (previous != data.Remaining || previous == null)
				{
					previous = data.Remaining;
					startTime = Time.unscaledTime;
				}
			}

			if (debugLogging)
			{
				if (status.Succeeded)
				{
					Debug.Log("Done loading, Success!");
				}
				else
				{
					Debug.LogError("Done loading, Error = " + status);
				}
			}

			if (status.Succeeded)
			{
				percent = 1f;
				HockeyAppProvider provider = null;
				// Crash-report user details are filled in only when the provider exists and the
				// account is initialized.
				if (Finder.TryFind(out provider))
				{
					var account = Finder.FindOrThrow<AccountProvider>();
					if (account.Initialized)
					{
						provider.UserID = account.Account.AccountID.ToString();
						provider.Contact = account.Account.GetOne<NameLookup>().Name;
					}
				}
				else
				{
					if (debugLogging)
					{
						Debug.Log("No hockeyAppProvider");
					}
				}

				if (debugLogging)
				{
					Debug.Log("Configuring achievements");
				}
				configureAchievementRewards(achievements);
				if (debugLogging)
				{
					Debug.Log("Done configuring achievements");
				}
			}
		}

		/// <summary>
		/// For each achievement whose Rewards attribute has a value, creates reward components in
		/// its composition with no container; achievements without that value are skipped.
		/// </summary>
		private static void configureAchievementRewards(Achievements achievements)
		{
			foreach (var comp in achievements.All.Values)
			{
				var attr = comp.GetAttribute<RewardDefinition[]>(hydra.attributes.HydraAttributes.Rewards);
				if (attr.Value != null)
				{
					var rewards = attr.Value;
					var composition = comp.Composition;
					RewardComponent.Create(rewards, RewardContainers.NONE, composition);
				}
			}
		}

		bool IFailable.Completed { get { return base.Completed; } }
	}
}
