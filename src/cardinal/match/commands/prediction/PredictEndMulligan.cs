/*
 * Registers itself with the PrescienceAuthority, then yields `EndMulliganMode`. `GetRewindCommand`
 * returns null for this prediction. `Completed` mirrors the command's own flag.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using cardinal.src.match;
using cardinal.match.prediction;

namespace cardinal.match.commands.prediction
{
  public class PredictEndMulligan : Command, IPrediction
  {
    public PredictEndMulligan()
    {
    }

    protected override IEnumerator execute()
    {
      Finder.FindOrThrow<PrescienceAuthority>().Add(this);

      yield return new EndMulliganMode();
    }

    public Command GetRewindCommand()
    {
      return null;
    }

    bool cardinal.match.prediction.IPrediction.Completed
    {
      get
      {
        return this.Completed;
      }
    }
  }
}
