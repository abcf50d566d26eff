/*
 * Extension filters that narrow an OfflineEvent by turn. Each predicate rejects events whose
 * source belongs to another player. For matching events it looks up the current match through
 * Finder every time the predicate runs, then reads the playmat's OnTurn attribute and compares it
 * with the requested turn.
 */
using solnerex.core;
using offlinePlay;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using offlinePlay.offlineEntities;
using zen.attributes;

namespace zen.src.match.offlinePlay.actionDecorators {
    public static class OfflineActionDecorators {

        public static OfflineEvent OnTurn(this OfflineEvent evt, OfflinePlayerEntity player, int turnNumber) {
            // Passes only on the exact turn. A null OnTurn compares unequal, so the predicate
            // returns false.
            return evt.Where(context => {
                if (context.Source.OwningPlayer == player) {
                    LotusOfflineMatch match = Finder.FindOrThrow<OfflineMatch>() as LotusOfflineMatch;
                    LotusOfflinePlaymat playmat = match.Playmat;
                    int? onTurn = playmat.GetAttribute<int?>(LotusAttributes.OnTurn).Value;
                    return onTurn == turnNumber;
                }
                return false;
            });
        }

        public static OfflineEvent PastTurn(this OfflineEvent evt, OfflinePlayerEntity player, int turnNumber) {
            // Passes on the requested turn and on every later one. For example, with turnNumber 3
            // and OnTurn 5 this passes, while OnTurn would not. A null OnTurn is rejected
            // explicitly.
            return evt.Where(context => {
                if (context.Source.OwningPlayer == player) {
                    LotusOfflineMatch match = Finder.FindOrThrow<OfflineMatch>() as LotusOfflineMatch;
                    LotusOfflinePlaymat playmat = match.Playmat;
                    int? onTurn = playmat.GetAttribute<int?>(LotusAttributes.OnTurn).Value;
                    return onTurn != null && onTurn.Value >= turnNumber;
                }
                return false;
            });
        }
    }
}
