/*
 * Result row for one account. JsonFx stores Score, Favor and Lanterns under the short names _1 to
 * _4 instead of the field names.
 */
using solnerex.core.account;
using JsonFx.Json;

namespace zen.src.match.selection.messages {

  public class GameResultsEntry {
    [JsonName("_1")]
    public AccountID AccountID;

    [JsonName("_2")]
    public int Score;

    [JsonName("_3")]
    public int Favor;

    [JsonName("_4")]
    public int Lanterns;

    public GameResultsEntry(AccountID accountID, int score, int favor, int lanterns) {
      AccountID = accountID;
      Score = score;
      Favor = favor;
      Lanterns = lanterns;
    }
  }
}
