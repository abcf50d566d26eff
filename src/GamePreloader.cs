/*
 * Runs the bundle preload command for a requested locale and exposes its state, percent and
 * failure through IHasProgress. PreloadForLocale does nothing when asked again for the locale it
 * already holds. Otherwise it finds the CommandExecutor on first use, interrupts an unfinished
 * earlier command through the interrupt wrapper it kept, and executes a fresh command.
 */
using solnerex.core;
using solnerex.core.data;
using solnerex.core.commands;
using cardinal.src.assetBundles.commands;
using static TextLocalization;

using HP_States = cardinal.src.assetBundles.commands.HydraPreloadBundles.States;

public class GamePreloader : UnityEngine.MonoBehaviour, IHasProgress
{
	InterruptableCommand interruptableCommand;

    HydraPreloadBundles command;
    CommandExecutor executor = null;

    Locale? currentLocale = null;

    public HP_States CurrentState => (command != null) ? command.State : HP_States.Uninitialized;

    public float GetPercent()
    {
        return (command != null) ? command.GetPercent() : 0;
    }

    /// <summary>
    /// False before any preload and while one is running; true only after a finished command
    /// reports failure.
    /// </summary>
    public bool Error => command != null && command.Completed && !command.Success;

    public void PreloadForLocale(Locale locale)
    {
        if(currentLocale != locale || !currentLocale.HasValue)
        {
            currentLocale = locale;
            if(executor == null)
                executor = Finder.FindOrThrow<CommandExecutor>();
                        
            //Cancel old command
            if (command != null && !command.Completed)
            {
                interruptableCommand.Interrupt();
            }

            command = new HydraPreloadBundles();
            interruptableCommand = command.WithInterrupt();
            executor.Execute(interruptableCommand);
        }
    }
}
