/*
 * Clickable button contract exposing its ButtonStates value and a settable enabled flag.
 */
namespace solnerex.core.input.ui.button {
    public interface IFourStateButton {
        void Click();
        ButtonStates State{get;}
        bool ButtonEnabled{get;set;}
    }
}
