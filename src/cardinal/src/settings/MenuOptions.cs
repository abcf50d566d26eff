/*
 * Settings menu entries from AudioSettings at 0 to Entitlements at 14; EULA through Credits take 9
 * to 13.
 */
namespace cardinal.src.settings {
    public enum MenuOptions {
        AudioSettings,
        AudioVideoSettings,
        Concede,
        Resign,
        Help,
        Glossary,
        More,
        Logout,
        Exit,
        EULA, TOS, Privacy, Conduct, Credits,
        Entitlements
    }
}
