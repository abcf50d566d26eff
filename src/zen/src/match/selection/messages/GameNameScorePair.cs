/*
 * Plain mutable pair of a game name and an integer score, both set by the constructor.
 */
using UnityEngine;
using solnerex.core.networking;
using solnerex.core;
using zen.match.data;


namespace zen.src.match.selection.messages {
  public class GameNameScorePair {

    public string Name;
    public int Score;

    public GameNameScorePair (string name, int score){
      this.Name = name;
      this.Score = score;
    }
  }
}
