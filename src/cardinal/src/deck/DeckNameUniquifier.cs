using System;
using System.Collections.Generic;
using System.Linq;
using solnerex.core.deck;
using hydra.deckeditor.data;

namespace cardinal.src.deck
{
    /// <summary>
    /// Prevents deck name collisions by suffixing names with a number.
    /// </summary>
    public class DeckNameUniquifier
    {
        private const int CHAR_LIMIT = 24;
        private readonly Decks allDecks;
        private readonly DeckSave deckSave;
        // 'names' is just in the class to avoid build garbage. Make sure to clear it whenever you are using it.
        private readonly HashSet<string> names = new HashSet<string>();

        /// <param name="deckSave">Set to not include itself as a name collision candidate.</param>
        public DeckNameUniquifier(Decks allDecks, DeckSave deckSave)
        {
            this.allDecks = allDecks;
            this.deckSave = deckSave;
        }

        public DeckNameUniquifier(Decks allDecks)
        {
            this.allDecks = allDecks;
            this.deckSave = null;
        }

        /// <summary>
        /// Makes sure that the submitted name is unique among all deck names; 
        /// if it's not, add a number suffix to make it unique.
        /// Will not remove a suffix number if one already exists.
        /// </summary>
        public string Uniquify(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                // A null or empty name throws ArgumentException.
                throw new ArgumentException("Name can't be empty.");
            }


            names.Clear();
            foreach (var d in allDecks.All.Values)
            {
                // When deckSave is given, the deck being edited is skipped, so keeping its own
                // name is not a collision.
                if (deckSave == null || d.DeckID != deckSave.DeckEditor.DeckID)
                {
                    names.Add(d.GetOne<DeckNameData>().Name);
                }
            }

            string uniqueName = name;
            int number = getSuffixNum(name);
            // A suffix above 1 is stripped from the base, and numbering continues from it.
            // "Red(3)" becomes "Red(4)", and a plain "Red" becomes "Red(2)".
            if (number > 1)
            {
                uniqueName = name.Substring(0, name.LastIndexOf("("));
            }
            // The loop keeps raising the number until the candidate is not taken by any other
            // deck.
            while (names.Contains(name))
            {
                number++;
                string suffix = string.Format("({0})", number);
                // The base is cut so the full name fits 24 characters. The suffix "(12)" is 4
                // characters long, so the base is cut to 20.
                int maxBaseLength = CHAR_LIMIT - suffix.Length;
                if (uniqueName.Length > maxBaseLength)
                {
                    name = uniqueName.Substring(0, maxBaseLength);
                }
                else
                {
                    name = uniqueName;
                }

                name = name + suffix;
            }
            return name;
        }

        private int getSuffixNum(string name)
        {
            int suffixNum = 1;
            // This returns 1 when there is no trailing ")", when "(" is missing or comes first, or
            // when the text between them is not an integer.
            bool endsWith = name.EndsWith(")");
            if (!endsWith)
            {
                return suffixNum;
            }
            int charIndex = name.LastIndexOf('(');
            endsWith = charIndex > 0;
            if (endsWith)
            {
                string suffixText = name.Substring(charIndex + 1, name.Length - charIndex - 2);
                int suffix = 0;
                if (int.TryParse(suffixText, out suffix))
                {
                    suffixNum = suffix;
                }
            }
            return suffixNum;
        }
    }
}
