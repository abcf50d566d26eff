/*
 * Data component holding a revealed flag and a version. Version increases only when Revealed
 * actually changes, so assigning the current value leaves it untouched.
 */
using solnerex.core.data.composition;

namespace hydra.commerce.data {

    public class RevealedComponent : DataComponent, IVersionedModel {

        private bool revealed;

        public RevealedComponent(bool startRevealed) {
            revealed = startRevealed;
        }

        public bool Revealed {
            get { return revealed; }
            set {
                if (revealed == value)
                    return;

                revealed = value;
                Version++;
            }
        }

        public ulong Version { get; private set; }
    }
}
