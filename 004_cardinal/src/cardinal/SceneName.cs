using cardinal.platform.thirdPartyContent;
using cardinal.platform.thirdPartyContent.enums;
using cardinal.router;
using cardinal.scenes;
using cardinal.src.navigation;
using cardinal.src.scenes;
using solnerex.core.Transaction.enums;

namespace cardinal {
    /// <summary>
    /// Implicit members continue from the previous value: OpenPack is 10, and Splash1 19 through
    /// Loading 29.
    /// </summary>
    public enum SceneName {
        Adventure,
        AvatarSelect,
        Campaign,
        CardProgressionEffect,
        DeckEditor,
        DeckSelector,
        Landing = 7,
        Match = 9,
        OpenPack,
        Store = 12,
        Movie = 18,
        Splash1,
        Splash2,
        Rewards,
        Ranked,
        TestPlaymat,
        Profile,
        AvatarPicker,
        Menus,
        ConventionDemo,
        ScreenOrientation,
        Loading
    }
}
