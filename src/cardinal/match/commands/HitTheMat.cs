using System.Collections;
using solnerex.core.commands;
using solnerex.core.data.composition;

namespace cardinal.match.commands {
    /// <summary>
    /// A creature's plain move onto the mat: plays its move animation until the card has landed.
    /// </summary>
    public class HitTheMat : Command {
        private readonly DataComposition card;
        private readonly Command move;
        private readonly bool useConfirm;

        public HitTheMat(DataComposition card, Command move, bool useConfirm) {
            this.card = card;
            this.move = move;
            this.useConfirm = useConfirm;
        }

        protected override IEnumerator execute() {
            while (move.MoveNext()) {
                yield return move.Current;
            }
        }
    }
}
