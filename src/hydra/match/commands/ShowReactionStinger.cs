/*
 * Command that plays one side's reaction stinger: isPlayer true picks the P1 reaction and false
 * the P2 reaction. It then waits until the PopStinger command it runs has finished.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;

namespace hydra.match.commands
{
  public class ShowReactionStinger : Command
  {
    #region Fields

    private readonly bool isPlayer;

    #endregion
    
    public ShowReactionStinger(bool isPlayer)
    {
      this.isPlayer = isPlayer;
    }

    protected override IEnumerator execute()
    {
      StartPresentCommand.Stinger stinger = isPlayer ? StartPresentCommand.Stinger.P1_Reaction : StartPresentCommand.Stinger.P2_Reaction;
      PopStinger popStinger = new PopStinger(stinger);
      yield return Finder.FindOrThrow<solnerex.core.commands.CommandExecutor>().Execute(popStinger);
    }
  }
}
