/*
 * Tracks whether the session reports the player as still in a game, by listening on the
 * SessionProvider. PlayerStillInGame initializes it with that game's ID, PlayerNotInGame
 * initializes it with a null ID, and a disconnect resets it to uninitialized. GameID throws until
 * one of those answers arrives.
 */
using solnerex.core.data.providers;
using solnerex.core.match;
using solnerex.core.matchmaking.messages.incoming;
using solnerex.core.ids;
using solnerex.core.match.messages.incoming;
using solnerex.core.session;
using System;

public class ReconnectModel : DataProvider {
    private SessionProvider sessionProvider;

    private GameID gameID;

    public ReconnectModel() {
    }

    private void Start() {
      // The provider must be obtained before the listeners below are added to it.
      Get(out sessionProvider);
      sessionProvider.AddListener<SessionProvider.Disconnected>(handle);
      sessionProvider.AddListener<PlayerStillInGame>(handle);
      sessionProvider.AddListener<PlayerNotInGame>(handle);
      sessionProvider.AddListener<MatchFound>(handle);
    }

    /// <summary>
    /// Throws InvalidOperationException before initialization. After PlayerNotInGame it returns
    /// null.
    /// </summary>
    public GameID GameID {
      get {
        assertInitialized();
        return gameID;
      }
      private set {
        gameID = value;
      }
    }

    private void assertInitialized() {
      if (!Initialized) {
        throw new InvalidOperationException("Not initialized.");
      }
    }

    private void initialize(GameID gameID) {
      GameID = gameID;
      Initialized = true;
    }

    private void handle(SessionProvider.Disconnected msg) {
      GameID = null;
      Initialized = false;
    }

    private void handle(PlayerStillInGame msg) {
      initialize(msg.GameID);
    }

    private void handle(PlayerNotInGame msg) {
      initialize(null);
    }

    private void handle(MatchFound msg) {
      if (Initialized && msg.GameID == GameID) {
      }
    }
}
