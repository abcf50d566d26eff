/*
 * Contract that decides from an input detector whether a module should activate, with callbacks
 * for activation and deactivation.
 */
using solnerex.core.input.compositeModule.inputDetection;

namespace solnerex.core.input.compositeModule.activation {
    public interface IModuleActivationStrategy : ISearchableStrategy
    {
        bool ShouldModuleActivate(InputDetector inputDetector);

        void Activated();
        void Deactivated();
    }
}
