/*
 * Scene component that holds a list of game IDs already visited. It has no logic of its own.
 */
using solnerex.core.networking;
using System.Collections.Generic;
using solnerex.core.animation;
using UnityEngine;
using zen.src.match.monobehaviours.renderers;
using solnerex.core.match;

namespace zen.src.match.monobehaviours {
  public class NextGameProvider : MonoBehaviour {
    public List<GameID> previouslyVisitedGames = new List<GameID>();
  }
}
