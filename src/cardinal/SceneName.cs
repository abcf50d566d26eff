/*
 * Names the game's scenes; explicit values leave gaps, so the numbers are not consecutive and must
 * not be treated as indexes.
 */
using cardinal.scenes;
using cardinal.src.scenes;

namespace cardinal {
    public enum SceneName {
        Adventure,
        AvatarSelect,
        Campaign,
        CardProgressionEffect,
        DeckEditor,
        DeckSelector,
        /// <summary>
        /// Adventure through DeckSelector take 0 to 5, and 7 here skips 6.
        /// </summary>
        Landing = 7,
        Match = 9,
        /// <summary>
        /// Implicitly 10, following Match at 9; Store then jumps to 12.
        /// </summary>
        OpenPack,
        Store = 12,
        /// <summary>
        /// From 18 the implicit values resume, so Splash1 is 19 and Debug is 41.
        /// </summary>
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
        Loading,
        MainMenu,
        Gauntlet,
        Foyer,
        StoryLanding,
        StoryMap,
        ScrollCinema,
        Purgatory,
        PacksStore,
        TicketsStore,
        Login,
        FriendChallenge,
        Debug
    }
}
