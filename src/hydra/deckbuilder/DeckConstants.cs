/*
 * Deck-building limits: pile names, a default set of deck size, copy and color limits, a
 * cost-filter cap and a PvP deck cap.
 */
namespace hydra.deckbuilder
{
    public struct DeckConstants
    {
        public const string GENERAL_PILE = "GeneralPile";
        public const string AVATAR_PILE = "AvatarPile";
        public int MinDeckCount { get; private set; }
        public int MaxDeckCount { get; private set; }
        public int MaxCardInstancesDefault { get; private set; }
        public int MaxCardInstancesUnique { get; private set; }
        public int MaxDeckColors { get; private set; }

        /// <summary>
        /// Because the setters are private, these values can only be set inside the struct, as this
        /// initializer does. Reading Default yields a copy of the struct.
        /// </summary>
        public static DeckConstants Default = new DeckConstants()
        {
            MinDeckCount = 50,
            MaxDeckCount = 70,
            MaxCardInstancesDefault = 3,
            MaxCardInstancesUnique = 1,
            MaxDeckColors = 2
        };

        public const int MAX_COST_FILTERED = 7;        
        public const int MAX_PVP_DECKS = 35;        
    }
}
