/*
 * Base for match data that turns a serialized game state into SimpleEntities and registers them
 * with the entities provider. Configure picks the local account, lets the subclass reorder the
 * accounts, and marks the data initialized. The Start coroutine waits for that flag or times out.
 * Uninitialize clears the flag and reruns the wait.
 */
using solnerex.core;
using solnerex.core.account;
using solnerex.core.data.providers;
using solnerex.core.match;
using solnerex.core.match.data;
using solnerex.core.match.messages;
using solnerex.core.match.commands.messageCommands;
using solnerex.core.commands;
using offlinePlay;
using System.Collections;
using UnityEngine;

namespace zen.src.zen.match {
    public abstract class MatchData : DataProvider, ISimpleEntityConfigurator {

    [SerializeField]
    private float timeoutLength = 60f;

    protected abstract AccountID[] ReorderAccounts(SerializedGameState state, AccountID yourAccountID);
    public abstract string GetPileNameFor(EntityComponent entity);
    public abstract string PlayerFlavorForMove(EntityMovedCommand move);

    public SimpleEntities Entities { get; private set; }
    public GameID GameID { get; private set; }
    public bool InInitialSetup { get; private set; }

    private IEnumerator Start()
    {
      InInitialSetup = true;
      // Deadline in game time: with the default 60, a wait started at 10 seconds gives up after
      // 70.
      var timer = Time.time + timeoutLength;
      while (!Initialized)
      {
        if (Time.time > timer)
        {
          new PlaymatTimeout().Execute();
          break;
        }
        yield return null;
      }
      // InInitialSetup stays true for one extra second after initialization or timeout.
      yield return new WaitForSeconds(1);
      InInitialSetup = false;
    }

    public void Configure(SerializedGameState state)
    {
      AccountID accountID;
      // An offline match's active account takes precedence over the signed-in account.
      OfflineMatch offlineMatch = solnerex.core.Finder.TryFind<OfflineMatch>();
      if (offlineMatch != null)
        accountID = offlineMatch.ActiveAccountID;
      else
        accountID = solnerex.core.Finder.FindOrThrow<AccountProvider>().Account.AccountID;
      AccountID[] playerAccounts = ReorderAccounts(state, accountID);
      Entities = new SimpleEntities(playerAccounts, state.Entities, this);
      solnerex.core.Finder.FindOrThrow<EntitiesProvider>().Initialize(Entities);
      this.Initialized = true;
    }

    public void Uninitialize()
    {
      this.Initialized = false;
      // Restarts the wait so InInitialSetup and the timeout apply again to the next Configure.
      StartCoroutine(Start());
    }

    public abstract void ConfigurePlaymat(EntityComponent composition);
    public abstract void ConfigurePlayer(EntityComponent composition, int index);
    public abstract void ConfigureEntity(EntityComponent composition);
  }
}
