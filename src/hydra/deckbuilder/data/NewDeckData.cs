/*
 * Declares NewDeckData, a data component with no members of its own.
 */
using solnerex.core.data.composition;

namespace hydra.deckbuilder.data
{
    public class NewDeckData : DataComponent
    {
    }
}
