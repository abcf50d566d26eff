namespace zen.src.challenges {
  using System.Collections.Generic;
  using solnerex.core;
  using solnerex.core.account;
  using solnerex.core.session;
  using definitions;
  using definitions.Expansion;
  using UnityEngine;
  using global::zen.attributes;
  using global::zen.enums;
  using global::zen.src.preferences;
  using MatchType = hydra.enums.MatchType;
  using offlineChallenges;
  using offlineChallenges.NetworkCommands;
  using UnityEngine.Events;

  /// <summary>
  /// The lantern game's challenges: one of each lantern definition in the tree, the base ones
  /// first and the expansion ones, tagged "Expansion", after them.
  /// </summary>
  public class ZenChallenges : OfflineChallenges {

    /// <summary>
    /// The expansion's single-match combo events, each under its own ID.
    /// </summary>
    protected override IEnumerable<OfflineChallenges.ComplexEvent> InitialComplexEvents() {
      yield return new EarnXHonorInASingleGameUsingFavorToHonor(10, 2);
      yield return new MakeTwoDedicationsInTheSameTurn(20);
      yield return new MakeXEndOfTurnDedicationsInASingleGame(30, 2);
      yield return new RotateXTilesOnTheLakeInASingleGame(40, 2);
    }

    /// <summary>
    /// The ordered challenge series. IDs go up in steps of 10, and CheatChallengeToActive depends
    /// on that ascending order.
    /// </summary>
    protected override IEnumerable<ChallengeDefinition> Queue() {
      yield return new BeginATurnWithXColorLanterns(10, 1, 2, Colors.White);
      yield return new CollectColorLanterns(20, 1, Colors.White);
      yield return new CollectTheLastColorLanternFromTheSupply(30, 1, Colors.White);
      yield return new CollectXColorLanternsFromASingleTilePlacement(40, 1, 2, Colors.White);
      yield return new CollectXFavorTokensFromASingleTilePlacement(50, 1, 3);
      yield return new CollectXLanternsFromASingleTilePlacement(60, 1, 4);
      yield return new ExchangeALantern(70, 1);
      yield return new HaveXOptionsForMakingADedicationAtTheSameTime(80, 1, 2);
      yield return new MakeADedicationUsingTwoWildLanterns(90, 1);
      yield return new MakeTypeDedications(100, 1, DedicationTypes.Four_Of_A_Kind);
      yield return new MakeTypeDedications(110, 1, DedicationTypes.Three_Pair);
      yield return new MakeTypeDedications(120, 1, DedicationTypes.One_Of_Each);
      yield return new PlayATileInAWayThatPreventsXOpponentsFromGainingALantern(130, 1, 1);
      yield return new PlayATileWithoutRotatingIt(140, 1);
      yield return new WinAGame(150, 1);
      yield return new WinWithXOrMorePoints(160, 1, 30);
      yield return new CollectGiftTokens(170, 1, "Expansion");
      yield return new CollectNonWildLanternsWithEmperorExchange(180, 1, "Expansion");
      yield return new CollectXGiftTokensFromASingleTilePlacement(190, 1, 2, "Expansion");
      yield return new EarnHonorUsingFavorToHonor(200, 1, "Expansion");
      yield return new HaveAllThreeEmperorDedicationOptions(210, 1, "Expansion");
      yield return new MakeEmperorDedications(220, 1, "Expansion");
      yield return new MakeTypeDedications(230, 1, DedicationTypes.Full_House, "Expansion");
      yield return new MakeTypeDedications(240, 1, DedicationTypes.Five_Of_A_Kind, "Expansion");
      yield return new MakeTypeDedications(250, 1, DedicationTypes.Five_Unique, "Expansion");
      yield return new MakeEndOfTurnDedication(260, 1, "Expansion");
      yield return new PlacePavilion(270, 1, "Expansion");
      yield return new RotateTilesOnTheLake(280, 1, "Expansion");
      yield return new WinEmperorsGiftsGames(290, 1, "Expansion");
    }

    public override UnityEvent ChallengeCompleted { get { return challengeCompleted; } }

    /// <summary>
    /// The first challenge, in queue order, whose completion the challenges dialog has not shown:
    /// one completed in a match stays active until the dialog counts it up, and none is once all
    /// are shown; recomputed on every enumeration.
    /// </summary>
    public override IEnumerable<ChallengeDefinition> ActiveChallenges {
      get {
        foreach (ChallengeDefinition challenge in Challenges) {
          if (!challenge.LastCheckedProgressCompleted) {
            yield return challenge;
            yield break;
          }
        }
      }
    }

    /// <summary>
    /// Level comes from the account attribute, with 1 used when it is absent.
    /// </summary>
    protected override int GetServerLevel() {
      return Finder.FindOrThrow<AccountProvider>().Account.GetAttribute<int?>(ZenAttributes.Level).Value ?? 1;
    }

    /// <summary>
    /// The local level is the selected tray stored in preferences, and -1 means none has been
    /// stored.
    /// </summary>
    protected override int GetLevel() {
      return Prefs.SelectedTray.Get().Get();
    }

    /// <summary>
    /// Challenges are switched off in pass-and-play and tutorial matches, because those games do
    /// not reflect a single account's own play. A missing MatchModel throws.
    /// </summary>
    protected override bool ChallengesActive {
      get {
        MatchType matchType = Finder.FindOrThrow<MatchModel>().MatchType;
        return matchType != MatchType.PassAndPlay &&
        matchType != MatchType.Tutorial;
      }
    }

    /// <summary>
    /// Debug helper: wipes all progress, then marks every challenge whose ID is below the target
    /// as fully done, so the target becomes the next active challenge.
    /// </summary>
    public void CheatChallengeToActive(int targetChallengeId) {
      foreach (ChallengeDefinition challenge in Challenges) {
        challenge.Load(0, 0, 0);
      }

      CheatResetChallenges();

      foreach (ChallengeDefinition challenge in Challenges) {
        if (challenge.ChallengeID < targetChallengeId) {
          challenge.Load(challenge.Required, challenge.Required, 0);
        }
        else {
          break;
        }
      }

      TryToSyncProgressWithServer();
    }

    /// <summary>
    /// Sends every challenge ID at zero with the current tray level as a reset command; nothing
    /// is sent when the session is not initialized.
    /// </summary>
    private void CheatResetChallenges() {
      Dictionary<int, int> dictionary = new Dictionary<int, int>();

      foreach (ChallengeDefinition challenge in Challenges) {
        dictionary[challenge.ChallengeID] = 0;
      }

      SessionProvider sessionProvider = Finder.FindOrThrow<SessionProvider>();

      if (sessionProvider.Initialized) {
        sessionProvider.Write(new ResetChallenges(dictionary, GetLevel()));
      }
    }
  }
}
