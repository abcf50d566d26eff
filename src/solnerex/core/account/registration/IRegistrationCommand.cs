using solnerex.core.networking.commands;

namespace solnerex.core.account.registration{

    /// <summary>
    /// A command that registers an account on the platform; Response holds the platform's answer
    /// once it has completed.
    /// </summary>
    public interface IRegistrationCommand{

        IWWWRequestCommand Response { get; }
    }
}
