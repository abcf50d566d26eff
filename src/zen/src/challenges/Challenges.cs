/*
 * Defines the game's challenge content and its account-backed rules on top of OfflineChallenges:
 * one method yields the ten complex events, another yields the ordered queue of challenge
 * definitions, and overrides supply the level, match gating and the visible challenge list.
 * ActiveChallenges walks the shared Challenges collection, yields entries that are both checked
 * and completed, and then asks the base GetNextValidActiveChallenge for more, first filling in the
 * account's stored progression when many completions are still unchecked. The server level comes
 * from an account attribute, and the local level comes from a preference. Challenges are off in
 * pass-and-play and tutorial matches. A cheat path resets every challenge locally and through the
 * session, fills in those below a target ID, and then syncs with the server.
 */
namespace zen.src.challenges {
  using System.Collections.Generic;
  using solnerex.core;
  using solnerex.core.account;
  using solnerex.core.data.composition;
  using solnerex.core.session;
  using UnityEngine;
  using global::zen.attributes;
  using global::zen.enums;
  using global::zen.src.preferences;
  using hydra.enums;
  using offlineChallenges;
  using UnityEngine.Events;

  public class Challenges : OfflineChallenges{

    /// <summary>
    /// Each event gets a distinct number from 10 to 100 in steps of 10. The two PlayXOrMore...
    /// events share a type and differ only by their second argument, 3 or 4 cards. ComplexChallenge
    /// entries in Queue pass one of these numbers as their second argument, together with a key
    /// naming the same action, so renumbering an event here means changing the matching entries
    /// there.
    /// </summary>
    protected override IEnumerable<OfflineChallenges.ComplexEvent> InitialComplexEvents() {
      yield return new PlayPetalCardsToTwoDifferentFlowersInASingleTurn(10);
      yield return new ExchangeXOrMorePetalCardsFromYourHandInASingleTurn(20, 3);
      yield return new PlayXOrMorePetalCardsToTheSameFlowerInASingleTurn(30, 3);
      yield return new PlayXOrMorePetalCardsToTheSameFlowerInASingleTurn(40, 4);
      yield return new MoveAGuardianToAFlowerThenCompleteThatFlowerOnTheSameTurn(50);
      yield return new StartAndCompleteAFlowerInASingleTurn(60);
      yield return new MoveTwoGuardiansInASingleTurn(70);
      yield return new CompleteAFlowerThenStartAnotherFlowerOfTheSameTypeOnTheSameTurn(80);
      yield return new WinAGameWithoutPlacingAGuardian(90);
      yield return new WinAGameWithoutPlayingAnyWildflowerCards(100);
    }


    /// <summary>
    /// IDs rise by 10 from 10 to 1500 with no repeats. CheatResetChallenges keys a dictionary by
    /// ID, so a duplicate would collapse into one entry. CheatChallengeToActive stops at the first
    /// ID reaching its target, which only matches ID order if Challenges keeps this order. Event
    /// types recur later with larger counts, e.g. CompleteFlowers with a count of 3, then 5, 10 and
    /// 20.
    /// </summary>
    protected override IEnumerable<ChallengeDefinition> Queue() {
      yield return new CompleteFlowers(10, 4, 3);
      yield return new ControlCompletedFlowers(20, 3, 2);
      yield return new MoveAGuardian(30, 1, 3);
      // This type is named through the definitions namespace in full, as are ExchangePetalCards
      // and some MoveAGuardian entries.
      yield return new global::zen.src.challenges.definitions.PlayWildflowerCards(40, 5);
      yield return new EarnTheXSpecialPower(50, SpecialPowerTypes.ElderGuardian, 1);
      yield return new global::zen.src.challenges.definitions.ExchangePetalCards(60, 5);
      yield return new ControlACompletedFlowerWithAtLeastOneOpponentsGuardian(70, 1);
      yield return new CompleteFlowers(80, 6, 3);
      yield return new EarnTheXSpecialPower(90, SpecialPowerTypes.InfiniteGrowth, 1);
      // Arguments are the ID, the complex event number (10, the two-different-flowers event
      // above), a key, a second name string and a count, here 5. The same event returns at 520
      // with a count of 10 and at 940 with a count of 25.
      yield return new ComplexChallenge(100, 10, "challenge.PlayPetalCardsToTwoDifferentFlowersInASingleTurn", "ChallengePlay4Mixed", 5);
      // TaggedAs returns a definition that is yielded directly, so tagging happens inline without
      // a separate variable.
      yield return new ComplexChallenge(110, 20, "challenge.Exchange3OrMorePetalCardsFromYourHandInASingleTurn", "ChallengeExchange3", 1).TaggedAs("Special");
      yield return new WinAGame(120, 1);
      yield return new ControlACompletedFlowerWithoutAnyOfYourGuardians(130, 2);
      yield return new MoveAGuardian(140, 2, 2);
      yield return new CompleteFlowers(150, 5, 3);
      yield return new EarnTheXSpecialPower(160, SpecialPowerTypes.EnlightenedPath, 1);
      yield return new ControlCompletedFlowers(170, 7, 2);
      yield return new EarnTheXSpecialPower(180, SpecialPowerTypes.FivePoints, 5);
      yield return new CompleteFlowers(190, 3, 3);
      yield return new WinWithXOrMorePoints(200, 40, 1);
      yield return new MoveAGuardianFromOneFlowerToAnother(210, 3);
      yield return new DrawTheLastWildflowerCard(220, 1).TaggedAs("Special");
      // The key suffix ".3" pairs with event 30, which was built with 3. Entry 1480 uses ".4" with
      // event 40, built with 4.
      yield return new ComplexChallenge(230, 30, "challenge.PlayXOrMorePetalCardsToTheSameFlowerInASingleTurn.3", "ChallengePlay3CherryBlossom", 1);
      yield return new ControlCompletedFlowers(240, 6, 2);
      yield return new global::zen.src.challenges.definitions.PlayWildflowerCards(250, 10);
      yield return new WinAGame(260, 3);
      yield return new CompleteFlowers(270, 7, 3);
      yield return new EarnAllThreeSpecialPowersInASingleGame(280, 1);
      yield return new ComplexChallenge(290, 50, "challenge.MoveAGuardianToAFlowerThenCompleteThatFlowerOnTheSameTurn", "ChallengeAddGuardian", 1);
      yield return new ControlXOrMoreIncompleteFlowersAtTheEndOfAGame(300, 1, 1);
      yield return new CompleteFlowers(310, 6, 5);
      yield return new CompleteAFlowerWhereAtLeastTwoOpponentsHaveInfluence(320, 1).TaggedAs("Special");
      yield return new ControlCompletedFlowers(330, 5, 2);
      yield return new WinWithXOrMorePoints(340, 40, 3);
      yield return new EarnTheXSpecialPower(350, SpecialPowerTypes.InfiniteGrowth, 3);
      yield return new global::zen.src.challenges.definitions.ExchangePetalCards(360, 10);
      yield return new CompleteFlowers(370, 4, 5);
      yield return new HaveAllYourGuardiansOnFlowersAtTheEndOfYourTurn(380, 1);
      yield return new ControlACompletedFlowerWithAtLeastXMoreInfluenceThanAnyOpponent(390, 2, 2);
      yield return new global::zen.src.challenges.definitions.MoveAGuardian(400, 1, 5);
      yield return new PlayAllThePetalCardsInYourHandInASingleTurn(410, 1).TaggedAs("Special");
      yield return new DrawTheLastCardFromYourPlayerDeck(420, 1);
      yield return new ControlCompletedFlowers(430, 4, 2);
      yield return new CompleteFlowers(440, 5, 5);
      yield return new EarnTheXSpecialPower(450, SpecialPowerTypes.ElderGuardian, 3);
      yield return new ControlACompletedFlowerWithoutAnyOfYourGuardians(460, 5);
      yield return new WinAGame(470, 5);
      yield return new ControlXOrMoreIncompleteFlowersAtTheEndOfAGame(480, 2, 1);
      yield return new ComplexChallenge(490, 70, "challenge.MoveTwoGuardiansInASingleTurn", "ChallengeGuardians2", 1);
      yield return new CompleteFlowers(500, 3, 5);
      yield return new EarnTheXSpecialPower(510, SpecialPowerTypes.EnlightenedPath, 3);
      yield return new ComplexChallenge(520, 10, "challenge.PlayPetalCardsToTwoDifferentFlowersInASingleTurn", "ChallengePlay4Mixed", 10);
      yield return new ControlCompletedFlowers(530, 5, 5);
      yield return new CompleteAFlowerWhereAtLeastTwoOpponentsHaveInfluence(540, 3).TaggedAs("Special");
      yield return new global::zen.src.challenges.definitions.MoveAGuardian(550, 2, 5);
      yield return new CompleteFlowers(560, 7, 5);
      yield return new global::zen.src.challenges.definitions.PlayWildflowerCards(570, 25);
      yield return new EarnTheXSpecialPower(580, SpecialPowerTypes.FivePoints, 10);
      yield return new WinWithXOrMorePoints(590, 40, 5);
      yield return new ComplexChallenge(600, 60, "challenge.StartAndCompleteAFlowerInASingleTurn", "ChallengePlay3Iris", 1).TaggedAs("Special");
      yield return new EarnAllThreeSpecialPowersInASingleGame(610, 3);
      yield return new CompleteFlowers(620, 5, 10);
      yield return new ControlCompletedFlowers(630, 3, 5);
      yield return new ComplexChallenge(640, 50, "challenge.MoveAGuardianToAFlowerThenCompleteThatFlowerOnTheSameTurn", "ChallengeAddGuardian", 3);
      yield return new ControlXOrMoreIncompleteFlowersAtTheEndOfAGame(650, 1, 5);
      yield return new ComplexChallenge(660, 20, "challenge.Exchange3OrMorePetalCardsFromYourHandInASingleTurn", "ChallengeExchange3", 3).TaggedAs("Special");
      yield return new ComplexChallenge(670, 80, "challenge.CompleteAFlowerThenStartAnotherFlowerOfTheSameTypeOnTheSameTurn","ChallengeCreateNew", 2);
      yield return new EarnTheXSpecialPower(680, SpecialPowerTypes.ElderGuardian, 5);
      yield return new CompleteFlowers(690, 6, 10);
      yield return new ControlCompletedFlowers(700, 7, 5);
      yield return new WinWithXOrMorePoints(710, 50, 1);
      yield return new DrawTheLastWildflowerCard(720, 3).TaggedAs("Special");
      yield return new global::zen.src.challenges.definitions.ExchangePetalCards(730, 25);
      yield return new ControlACompletedFlowerWithoutAnyOfYourGuardians(740, 10);
      yield return new global::zen.src.challenges.definitions.MoveAGuardian(750, 1, 10);
      yield return new CompleteFlowers(760, 3, 10);
      yield return new EarnTheXSpecialPower(770, SpecialPowerTypes.EnlightenedPath, 5);
      yield return new ControlACompletedFlowerWithAtLeastXMoreInfluenceThanAnyOpponent(780, 3, 1).TaggedAs("Special");
      yield return new ControlCompletedFlowers(790, 6, 5);
      yield return new ComplexChallenge(800, 30, "challenge.PlayXOrMorePetalCardsToTheSameFlowerInASingleTurn.3", "ChallengePlay3CherryBlossom", 3);
      yield return new DrawTheLastCardFromYourPlayerDeck(810, 3);
      yield return new EarnTheXSpecialPower(820, SpecialPowerTypes.FivePoints, 25);
      yield return new ComplexChallenge(830, 60, "challenge.StartAndCompleteAFlowerInASingleTurn", "ChallengePlay3Iris", 3).TaggedAs("Special");
      yield return new CompleteFlowers(840, 7, 10);
      yield return new WinAGame(850, 10);
      yield return new MoveAGuardianFromOneFlowerToAnother(860, 3);
      yield return new ControlCompletedFlowers(870, 4, 5);
      yield return new DrawAWildflowerCardFromYourOwnDeck(880, 1).TaggedAs("Special");
      yield return new EarnTheXSpecialPower(890, SpecialPowerTypes.InfiniteGrowth, 5);
      yield return new ControlACompletedFlowerWithAtLeastXMoreInfluenceThanAnyOpponent(900, 2, 5);
      yield return new CompleteFlowers(910, 4, 10);
      yield return new ControlCompletedFlowers(920, 6, 10);
      yield return new CompleteAFlowerWhereAtLeastTwoOpponentsHaveInfluence(930, 5).TaggedAs("Special");
      yield return new ComplexChallenge(940, 10, "challenge.PlayPetalCardsToTwoDifferentFlowersInASingleTurn", "ChallengePlay4Mixed", 25);
      yield return new ComplexChallenge(950, 70, "challenge.MoveTwoGuardiansInASingleTurn", "ChallengeGuardians2", 3);
      yield return new EarnAllThreeSpecialPowersInASingleGame(960, 5);
      yield return new CompleteFlowers(970, 7, 20);
      yield return new ControlXOrMoreIncompleteFlowersAtTheEndOfAGame(980, 2, 3).TaggedAs("Special");
      yield return new WinWithXOrMorePoints(990, 50, 3);
      yield return new ControlACompletedFlowerWithAtLeastOneOpponentsGuardian(1000, 3);
      yield return new global::zen.src.challenges.definitions.PlayWildflowerCards(1010, 50);
      yield return new ControlCompletedFlowers(1020, 5, 10);
      yield return new DrawTheLastWildflowerCard(1030, 5).TaggedAs("Special");
      yield return new global::zen.src.challenges.definitions.MoveAGuardian(1040, 2, 10);
      yield return new CompleteFlowers(1050, 6, 20);
      yield return new EarnTheXSpecialPower(1060, SpecialPowerTypes.EnlightenedPath, 10);
      yield return new HaveAllYourGuardiansOnFlowersAtTheEndOfYourTurn(1070, 3);
      yield return new ControlACompletedFlowerWithAtLeastXMoreInfluenceThanAnyOpponent(1080, 3, 3).TaggedAs("Special");
      yield return new ControlXOrMoreIncompleteFlowersAtTheEndOfAGame(1090, 1, 10);
      yield return new WinWithXOrMorePoints(1100, 50, 5);
      yield return new ControlCompletedFlowers(1110, 7, 10);
      yield return new CompleteAFlowerWhereAtLeastTwoOpponentsHaveInfluence(1120, 10);
      yield return new CompleteFlowers(1130, 4, 20);
      yield return new EarnTheXSpecialPower(1140, SpecialPowerTypes.InfiniteGrowth, 10);
      yield return new global::zen.src.challenges.definitions.ExchangePetalCards(1150, 50);
      yield return new WinAGameWithoutEarningAllThreeSpecialPowers(1160, 1).TaggedAs("Special");
      yield return new ControlACompletedFlowerWithoutAnyOfYourGuardians(1170, 20);
      yield return new WinWithXOrMorePoints(1180, 60, 1);
      yield return new ComplexChallenge(1190, 50, "challenge.MoveAGuardianToAFlowerThenCompleteThatFlowerOnTheSameTurn", "ChallengeAddGuardian", 5);
      yield return new PlayAllThePetalCardsInYourHandInASingleTurn(1200, 3).TaggedAs("Special");
      yield return new CompleteFlowers(1210, 5, 20);
      yield return new ComplexChallenge(1220, 30, "challenge.PlayXOrMorePetalCardsToTheSameFlowerInASingleTurn.3", "ChallengePlay3CherryBlossom", 5);
      yield return new ControlCompletedFlowers(1230, 3, 10);
      yield return new DrawAWildflowerCardFromYourOwnDeck(1240, 3).TaggedAs("Special");
      yield return new EarnTheXSpecialPower(1250, SpecialPowerTypes.ElderGuardian, 10);
      yield return new ControlACompletedFlowerWithAtLeastOneOpponentsGuardian(1260, 5);
      yield return new global::zen.src.challenges.definitions.MoveAGuardian(1270, 1, 20);
      yield return new ControlACompletedFlowerWithAtLeastXMoreInfluenceThanAnyOpponent(1280, 4, 1).TaggedAs("Special");
      yield return new DrawTheLastCardFromYourPlayerDeck(1290, 5);
      yield return new CompleteFlowers(1300, 3, 20);
      yield return new ControlCompletedFlowers(1310, 4, 10);
      yield return new WinAGameWithoutEarningAllThreeSpecialPowers(1320, 5).TaggedAs("Special");
      yield return new ControlXOrMoreIncompleteFlowersAtTheEndOfAGame(1330, 1, 15);
      yield return new ComplexChallenge(1340, 80, "challenge.CompleteAFlowerThenStartAnotherFlowerOfTheSameTypeOnTheSameTurn", "ChallengeCreateNew", 5);
      yield return new ComplexChallenge(1350, 90, "challenge.WinAGameWithoutPlacingAGuardian", "ChallengeGuardiansX", 1).TaggedAs("Special");
      yield return new ComplexChallenge(1360, 70, "challenge.MoveTwoGuardiansInASingleTurn", "ChallengeGuardians2", 5);
      yield return new EarnAllThreeSpecialPowersInASingleGame(1370, 10);
      yield return new ControlACompletedFlowerWhereAtLeastTwoOpponentsHaveInfluence(1380, 1).TaggedAs("Special");
      yield return new WinAGame(1390, 25);
      yield return new EarnTheXSpecialPower(1400, SpecialPowerTypes.FivePoints, 50);
      yield return new ComplexChallenge(1410, 100, "challenge.WinAGameWithoutPlayingAnyWildflowerCards", "ChallengeWildflowerX", 1).TaggedAs("Special");
      yield return new DrawTheLastCardFromYourPlayerDeck(1420, 10);
      yield return new MoveAGuardianFromOneFlowerToAnother(1430, 5);
      yield return new WinAGameWithoutEarningAllThreeSpecialPowers(1440, 10).TaggedAs("Special");
      yield return new ControlACompletedFlowerWithAtLeastXMoreInfluenceThanAnyOpponent(1450, 2, 10);
      yield return new WinWithXOrMorePoints(1460, 60, 3);
      yield return new ControlACompletedFlowerWhereAtLeastTwoOpponentsHaveInfluence(1470, 3).TaggedAs("Special");
      yield return new ComplexChallenge(1480, 40, "challenge.PlayXOrMorePetalCardsToTheSameFlowerInASingleTurn.4", "ChallengePlay4Lotus", 1);
      yield return new HaveAllYourGuardiansOnFlowersAtTheEndOfYourTurn(1490, 5);
      yield return new WinAGameWithoutEarningAnySpecialPowers(1500, 1).TaggedAs("Special");
    }


    /// <summary>
    /// Counts challenges that are completed but not yet checked, and returns true only once that
    /// count passes 5. Five such entries give false. The sixth returns true at once without
    /// scanning the rest.
    /// </summary>
    private bool SwitchedDevices {
      get {
      int switchedCount = 0;
      foreach (ChallengeDefinition challenge in Challenges) {
        if (challenge.Completed && !challenge.HasBeenChecked) {
            switchedCount++;
            if (switchedCount > 5) {
              return true;
            }
          }
        }
        return false;
      }
    }


    public override UnityEvent ChallengeCompleted { get { return challengeCompleted; } }

    /// <summary>
    /// This is an iterator, so every enumeration rescans Challenges, recomputes SwitchedDevices and
    /// repeats the account lookup. The first phase yields each checked and completed challenge in
    /// collection order, then the loop below adds entries chosen by the base class.
    /// </summary>
    public override IEnumerable<ChallengeDefinition> ActiveChallenges {
      get {
        // Collects challenges that were checked but not completed. These are handed to
        // GetNextValidActiveChallenge, and challenges never checked go into neither this list nor
        // the output.
        List<ChallengeDefinition> disabledChallenges = new List<ChallengeDefinition>();
        foreach (ChallengeDefinition challenge in Challenges) {
          if (challenge.HasBeenChecked && challenge.Completed) {
            yield return challenge;
          } else if (challenge.HasBeenChecked && !challenge.Completed) {
            disabledChallenges.Add(challenge);
          }
        }

        if (SwitchedDevices) {
          // Only when more than five completions are unchecked does the disabled list get filled
          // from the account's ChallengeProgression attribute, read as int?. The attribute result
          // is passed as returned, with no null fallback here.
          disabledChallenges.PopulateFromProgression(((AttributeDataComponent)Finder.FindOrThrow<AccountProvider>().Account).GetAttribute<int?>(LotusAttributes.ChallengeProgression));
        }

        ChallengeDefinition activeChallenge;

        // Keeps asking for the next challenge and yields each non-null result. The loop continues
        // only while the result is both checked and completed. The first result that is not both
        // is still yielded and ends the loop, and a null result ends it without yielding.
        do {
          activeChallenge = GetNextValidActiveChallenge(disabledChallenges);
          if (activeChallenge != null) yield return activeChallenge;

        } while (activeChallenge != null && activeChallenge.HasBeenChecked && activeChallenge.Completed);
      }
    }

    /// <summary>
    /// The Level attribute's Value is nullable, so an account without a stored level reports 1.
    /// </summary>
    protected override int GetServerLevel() {
      return ((AttributeDataComponent)Finder.FindOrThrow<AccountProvider>().Account).GetAttribute<int?>(LotusAttributes.Level).Value ?? 1;
    }

    /// <summary>
    /// Reads the locally stored "SelectedTray" integer for the last account, with -1 passed as the
    /// default when nothing is stored.
    /// </summary>
    protected override int GetLevel() {
      return Prefs.GetLastAccountInt("SelectedTray", -1);
    }

    /// <summary>
    /// The match type is looked up on each read, so the result follows whichever match is current.
    /// Every match type except PassAndPlay and Tutorial counts as active.
    /// </summary>
    protected override bool ChallengesActive {
      get {
        MatchType matchType = Finder.FindOrThrow<MatchModel>().MatchType;
        return matchType != MatchType.PassAndPlay &&
        matchType != MatchType.Tutorial;
      }
    }

    /// <summary>
    /// Moves progress so that challenges before the target ID count as met. The steps run in this
    /// order: clear all local progress, send a reset through the session, fill in earlier
    /// challenges, then sync.
    /// </summary>
    public void CheatChallengeToActive(int targetChallengeId) {

      foreach (ChallengeDefinition challenge in Challenges) {
        // Zeroes every challenge first, so progress beyond the target from an earlier run does not
        // survive.
        challenge.Load(0, 0, 0);
      }

      CheatResetChallenges();

      // Example: with a target of 35, challenges 10, 20 and 30 are loaded with their Required
      // value and the loop stops at 40. If no ID reaches the target, every challenge is filled and
      // nothing is logged.
      foreach (ChallengeDefinition challenge in Challenges) {
        if (challenge.ChallengeID < targetChallengeId) {
          challenge.Load(challenge.Required, challenge.Required, 0);
        }
        else {
          // Logs the IDs the active list would show at this point. This runs once, just before the
          // loop exits.
          foreach (ChallengeDefinition logTest in ActiveChallenges) {
            Debug.Log(logTest.ChallengeID);
          }
          break;
        }
      }

      // Runs after the local fill, so the sync sees the new progress rather than the zeroed state.
      TryToSyncProgressWithServer();
    }


    /// <summary>
    /// Builds a map from every challenge ID to 0 and sends it with the local level from GetLevel.
    /// If the session is not initialized, nothing is sent and only the local reset in
    /// CheatChallengeToActive applies.
    /// </summary>
    private void CheatResetChallenges() {
      Dictionary<int, int> dictionary = new Dictionary<int, int>();

      foreach (ChallengeDefinition challenge in Challenges) {
        // Uses the indexer rather than Add, so a repeated ID would overwrite its entry instead of
        // throwing.
        dictionary[challenge.ChallengeID] = 0;
      }

      SessionProvider sessionProvider = Finder.FindOrThrow<SessionProvider>();

      // Skipping the write when the session is not ready avoids a command on an uninitialized
      // session. In that case the server is not told about the reset.
      if (sessionProvider.Initialized) {
        sessionProvider.Write(new NetworkCommands.ResetChallenges(dictionary, GetLevel()));
      }
    }
  }
}
