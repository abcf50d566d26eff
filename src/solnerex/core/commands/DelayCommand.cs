namespace solnerex.core.commands
{
    /// <summary>
    /// Waits the given seconds of scaled time; the name the game's commands use for Wait.
    /// </summary>
    public class DelayCommand : Wait
    {
        public DelayCommand(float seconds) : base(seconds)
        {
        }
    }
}
