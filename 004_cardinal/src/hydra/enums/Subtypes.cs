using dfh.data.enums;

namespace hydra.enums
{
    /// <summary>
    /// UNSET = -1 makes Alit = 0. default(Subtypes) is therefore Alit, not UNSET, so unset fields
    /// must be given UNSET explicitly.
    /// </summary>
    public enum Subtypes
    {
        UNSET = -1,
        Alit,
        Animal,
        Artifact,
        AshCreature,
        Asset,
        Atronach,
        Argonian,
        Beast,
        Blessing,
        Breton,
        Centaur,
        Chaurus,
        Construct,
        Curse,
        Daedra,
        DarkElf,
        Defense,
        Dragon,
        DragonPriest,
        Dreugh,
        Dwemer,
        Enchantment,
        Fish,
        Gargoyle,
        Giant,
        Goblin,
        Harpy,
        HighElf,
        Imp,
        Imperial,
        Khajiit,
        Kwama,
        Item,
        Life,
        Lurcher,
        Lycanthrope,
        Mantikora,
        Mammoth,
        Mind,
        Minotaur,
        Mudcrab,
        Mummy,
        Nereid,
        Nord,
        Nymph,
        Ogre,
        Ongoing,
        Orc,
        Pastry,
        Reachman,
        Redguard,
        Reptile,
        Scalon,
        Shout,
        SiegeWeapon,
        Skeleton,
        Spider,
        Spirit,
        Spriggan,
        Slouchbear,
        Trap,
        Troll,
        Undead,
        Uses,
        Vampire,
        Wamasu,
        Werewolf,
        Wispmother,
        Wolf,
        WoodElf,
        Wraith,
        /// <summary>
        /// Falmer is last at 71 and out of alphabetical order. New subtypes appended here keep
        /// earlier numbers intact.
        /// </summary>
        Falmer
    }
}
